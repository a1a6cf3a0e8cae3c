/*
 * Decodes a PRE instruction into a word register operand, a main register operand and an optional
 * JR suffix. CreateItem stores the bytes without any length check, and each property decodes from
 * Data when read. At least two bytes must therefore be present before the operands or the JR flag
 * are used.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『PRE』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionPRE : AHD61700Instruction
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
                return HD61700DecodeUtils.IsWithJR(Data[1]);
            }
        }

        public override int JRDistance
        {
            get
            {
                if (!WithJR)
                    throw new InvalidOperationException();

                // The JR offset is taken from the last byte, and only after WithJR confirms the
                // suffix is there.
                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                return "PRE";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandWordRegister.CreateItem(Data[0], Data[1]);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // The low five bits of the second byte pick the register; for example 0x3A & 0x1F
                // gives index 26.
                return HD61700OperandMainRegister.CreateItem(Data[1] & 0x1F);
            }
        }

        protected HD61700InstructionPRE() : base(HD61700InstructionType.PRE)
        {

        }

        public static HD61700InstructionPRE CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionPRE();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
