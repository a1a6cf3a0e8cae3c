/*
 * Decodes the GSR and GSRW instructions, which take both a SIR operand and a main register from
 * the second byte. The opcode only picks the mnemonic: 0x1D gives GSR, 0x9D gives GSRW, and
 * anything else prints "???". JR detection also reads the second byte, and JRDistance reads the
 * last byte only after that check passes.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『GSR』、『GSRW』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionGetSIR : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (OpCode)
                {
                    case 0x1D:
                        return "GSR";
                    case 0x9D:
                        return "GSRW";
                    default:
                        break;
                }

                return "???";
            }
        }

        public override bool WithJR
        {
            get
            {
                return HD61700DecodeUtils.IsWithJR(SecondByte);
            }
        }

        public override int JRDistance
        {
            get
            {
                if (!WithJR)
                    throw new InvalidOperationException();

                // Throws unless WithJR is true, so callers need to test WithJR first.
                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // The SIR index here and the main register in Operand2 are both decoded from this
                // one byte.
                return HD61700OperandSIR.CreateItem(HD61700DecodeUtils.ToSIR(SecondByte), false);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(SecondByte));
            }
        }

        protected HD61700InstructionGetSIR() : base(HD61700InstructionType.GetSIR)
        {

        }

        public static HD61700InstructionGetSIR CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionGetSIR();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
