/*
 * Decodes PSR, PSRW and PSRM (opcodes 0x15, 0x95 and 0xd5), which pair an SIR operand with a main
 * register. Both operands are derived from the second byte. The byte and word forms may carry a
 * relative jump, and the 0xd5 form instead carries a multibyte size. Both values come from the
 * last byte, and the opcode checks keep the two from ever applying to the same instruction.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // ref) apps-j01:p4-7
    public class HD61700InstructionSetSIR : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override string ToNimonic
        {
            get
            {
                switch (OpCode)
                {
                    case 0x15:
                        return "PSR";
                    case 0x95:
                        return "PSRW";
                    case 0xd5:
                        return "PSRM";
                    default:
                        return "???";
                }
            }
        }

        // Skip condition flag of 3\0
        public override bool WithJR
        {
            get
            {
                // PSRM (0xd5) never has a jump. For 0x15 and 0x95, IsWithJR decides from the same
                // second byte that also supplies both operands.
                if (OpCode >= 0xd0)
                    return false;
                return HD61700DecodeUtils.IsWithJR(SecondByte);
            }
        }

        public override int JRDistance
        {
            get
            {
                if (!WithJR) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override bool IsMultibyte
            => OpCode == 0xd5;

        // Isn't first data omitted?
        // ref) apps-j01:p4-8
        public override int MultibyteSize
        {
            get
            {
                // Succeeds only for 0xd5, whereas JRDistance needs an opcode below 0xd0. So on any
                // instance at most one of them returns a value.
                if (!IsMultibyte) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToMultibyteSize(LastByte);
            }
        }

        /// <summary>
        /// The SIR is listed before the register. The false argument is passed through to
        /// HD61700OperandSIR unchanged, and the second operand reads the same byte through
        /// ToMainRegister.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandSIR.CreateItem(
                HD61700DecodeUtils.ToSIR(SecondByte),
                false);

        public override AHD61700Operand Operand2
            => HD61700OperandMainRegister.CreateItem(
                HD61700DecodeUtils.ToMainRegister(SecondByte));

        protected HD61700InstructionSetSIR() : base(HD61700InstructionType.SetSIR)
        {
        }

        // ref) apps-j01:p4-8
        public static HD61700InstructionSetSIR CreateItem(uint addr, byte[] data)
        {
            var result = new HD61700InstructionSetSIR();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
