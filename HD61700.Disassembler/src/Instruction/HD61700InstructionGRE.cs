/*
 * Turns the raw bytes of a GRE instruction into a mnemonic, two operands and an optional JR
 * suffix. CreateItem only stores the address and bytes through SetAddrAndData, and each property
 * decodes from Data when it is read. Data therefore needs at least two bytes before any operand or
 * JR property is used.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『GRE』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionGRE : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public override bool WithJR
        {
            get
            {
                // The same second byte also supplies the main register index that Operand2 reads,
                // so both properties decode from one byte.
                return HD61700DecodeUtils.IsWithJR(Data[1]);
            }
        }

        public override int JRDistance
        {
            get
            {
                if (!WithJR)
                    throw new InvalidOperationException();

                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                return "GRE";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // The word register operand is built from the first and second bytes together.
                return HD61700OperandWordRegister.CreateItem(Data[0], Data[1]);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(Data[1] & 0x1F);
            }
        }

        protected HD61700InstructionGRE() : base(HD61700InstructionType.GRE)
        {

        }

        public static HD61700InstructionGRE CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionGRE();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
