/*
 * Decodes STL, STLW and STLM (opcodes 0x12, 0x92 and 0xd2), each with one main register taken from
 * the second byte. The byte and word forms may carry a relative jump, and the 0xd2 form instead
 * carries a multibyte size. Both values are read from the last byte.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // apps-j01:p4-6
    // LCD ← L
    public class HD61700InstructionStoreLCD : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        public override string ToNimonic
        {
            get
            {
                switch (OpCode)
                {
                    case 0x12:
                        return "STL";
                    case 0x92:
                        return "STLW";
                    case 0xd2:
                        return "STLM";
                    default:
                        return "???";
                }
            }
        }

        // OpCode < 0xd0
        public override bool WithJR
        {
            get
            {
                // STLM never has a jump. For 0x12 and 0x92, IsWithJR decides from the second byte,
                // which is also the register byte.
                if (OpCode >= 0xd0)
                    return false;
                return HD61700DecodeUtils.IsWithJR(SecondByte);
            }
        }

        public override int JRDistance
        {
            get
            {
                // Only the byte and word forms can get past this guard. The distance comes from
                // LastByte, whatever the instruction length.
                if (!WithJR) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        /// <summary>
        /// Only opcode 0xd2 counts, so STLM is the only multibyte form of this instruction.
        /// </summary>
        public override bool IsMultibyte
            => OpCode == 0xd2;

        // ref) apps-j01:p4-7(similar command-class)
        public override int MultibyteSize
            => HD61700DecodeUtils.ToMultibyteSize(LastByte);

        // Always main register.
        public override AHD61700Operand Operand1
            => HD61700OperandMainRegister.CreateItem(
                HD61700DecodeUtils.ToMainRegister(SecondByte));

        protected HD61700InstructionStoreLCD()
            : base(HD61700InstructionType.StoreLCD)
        {
        }

        public static HD61700InstructionStoreLCD CreateItem(uint addr, byte[] data)
        {
            var result = new HD61700InstructionStoreLCD();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
