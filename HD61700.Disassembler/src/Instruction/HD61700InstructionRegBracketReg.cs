/*
 * Decodes store and load instructions between a main register and a bracketed register operand.
 * The first byte picks ST, LD, STW or LDW. The second byte gives the register in its low five bits
 * and a JR flag in bit 7. The ex-register test on the second byte decides whether the bracketed
 * operand is a SIR from the second byte or a main register from the third byte.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『ST [dd], rr』、『LD rr, [dd]』、『STW [dd], rr』、『LDW rr, [dd]』命令のクラスです。
    /// </summary>
    public class HD61700InstructionRegBracketReg : AHD61700Instruction
    {
        public override string ToNimonic
        {
            get
            {
                switch (Data[0])
                {
                    case 0x10:
                        return "ST";
                    case 0x11:
                        return "LD";
                    case 0x90:
                        return "STW";
                    case 0x91:
                        return "LDW";
                    default:
                        break;
                }

                return "???";
            }
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        /// <summary>
        /// 命令にJRが付属しているかどうかを取得します。
        /// </summary>
        public override bool WithJR
        {
            get
            {
                // Tests bit 7 directly rather than going through IsWithJR; for example a second
                // byte of 0x85 has a JR suffix and 0x05 does not.
                return (Data[1] & 0x80) != 0;
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(Data[1] & 0x1F);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // When the ex-register test fails, the operand comes from the third byte, so such
                // encodings need at least three bytes.
                if(HD61700DecodeUtils.IsExRegister(Data[1]))
                {
                    return HD61700OperandBracketSIR.CreateItem(HD61700DecodeUtils.ToSIR(Data[1]));
                }
                else
                {
                    // Only the low five bits of the third byte are kept, so 0xE4 gives register 4.
                    return HD61700OperandBracketMainRegister.CreateItem(Data[2] & 0x1F);
                }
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

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        protected HD61700InstructionRegBracketReg() : base(HD61700InstructionType.RegBracketReg)
        {

        }

        /// <summary>
        /// アイテムを生成します。
        /// </summary>
        /// <param name="curAddr">アドレスです。</param>
        /// <param name="data">データです。</param>
        /// <returns>生成されたアイテムです。</returns>
        public static HD61700InstructionRegBracketReg CreateItem(uint curAddr, byte[] data)
        {
            var newItem = new HD61700InstructionRegBracketReg();
            newItem.SetAddrAndData(curAddr, data);
            return newItem;
        }
    }
}
