/*
 * Decodes a PST instruction into a byte register operand built from the first two bytes and a main
 * register operand taken from the low five bits of the second byte. The JR suffix is detected from
 * that same second byte, and its distance is read from the last byte. CreateItem stores the bytes
 * without any length or JR checks.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『PST』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionPST : AHD61700Instruction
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
                // Reading the distance when there is no JR suffix throws.
                if (!WithJR)
                    throw new InvalidOperationException();

                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                return "PST";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // The operand decodes from the opcode and the second byte together; Operand2 and
                // the JR check reuse the second byte.
                return HD61700OperandByteRegister.CreateItem(Data[0], Data[1]);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(Data[1] & 0x1F);
            }
        }

        protected HD61700InstructionPST() : base(HD61700InstructionType.PST)
        {
            
        }

        /// <summary>
        /// アイテムを生成します。
        /// </summary>
        /// <param name="addr">アドレスです。</param>
        /// <param name="data">データです。</param>
        /// <returns>生成されたアイテムです。</returns>
        public static HD61700InstructionPST CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionPST();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
