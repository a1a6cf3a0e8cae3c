/*
 * Decodes the port and flag instructions that take a main register, in three sizes. Opcode 0x14
 * gives PPO or PFL, 0x94 gives their W forms, and 0xd4 gives the M form. Bits 5–6 of the second
 * byte (mask 0x60) choose the operation: 0x00 is PPO and 0x40 is PFL, while 0x20 and 0x60 print
 * "???". The byte and word forms may carry a relative jump, and the 0xd4 form instead carries a
 * multibyte size. Both values are read from the last byte.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionSetPortFlag : AHD61700Instruction
    {
        /// <summary>
        /// Looks only at the second byte, not at the opcode, so all three sizes share one enum
        /// value. The size suffix is added by ToNimonic from the opcode.
        /// </summary>
        public HD61700PortSetFlagType InstructionType
        {
            get
            {
                switch (SecondByte & 0x60)
                {
                    case 0x00:
                        return HD61700PortSetFlagType.PPO;
                    case 0x40:
                        return HD61700PortSetFlagType.PFL;
                    default:
                        return HD61700PortSetFlagType.Unknown;
                }
            }
        }

        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        /// <summary>
        /// Opcodes from 0xd0 up, which here means the 0xd4 multibyte form, never have a jump. Below
        /// that, IsWithJR decides from the second byte.
        /// </summary>
        public override bool WithJR
        {
            get
            {
                // ref) apps-j01:p4-7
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
            => OpCode == 0xd4;

        // Isn't first data omitted?
        // ref) apps-j01:p4-7
        public override int MultibyteSize
        {
            get
            {
                // MultibyteSize needs opcode 0xd4, while JRDistance needs WithJR, which is false
                // for every opcode from 0xd0. So on any one instance at most one of the two
                // returns a value, even though both read LastByte.
                if (!IsMultibyte) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToMultibyteSize(LastByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                // The outer switch on the opcode picks the size suffix and the inner switch on the
                // 0x60 bits picks the operation. The M size only has PPOM, so 0xd4 with bits 0x40
                // prints "???".
                switch (OpCode)
                {
                    case 0x14:
                        switch (SecondByte & 0x60)
                        {
                            case 0x00:
                                return "PPO";
                            case 0x40:
                                return "PFL";
                            default:
                                return "???";
                        }
                    case 0x94:
                        switch (SecondByte & 0x60)
                        {
                            case 0x00:
                                return "PPOW";
                            case 0x40:
                                return "PFLW";
                            default:
                                return "???";
                        }
                    case 0xd4:
                        switch (SecondByte & 0x60)
                        {
                            case 0x00:
                                return "PPOM";
                            default:
                                return "???";
                        }
                    default:
                        return "???";
                }
            }
        }

        /// <summary>
        /// The low five bits give register number 0–31. For example, second byte 0x45 prints PFL,
        /// because 0x45 &amp; 0x60 = 0x40, with register 5.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandMainRegister.CreateItem(SecondByte & 0x1f);

        protected HD61700InstructionSetPortFlag()
            : base(HD61700InstructionType.SetPortFlag)
        {
        }

        public static HD61700InstructionSetPortFlag CreateItem(
            uint addr, byte[] data)
        {
            var result = new HD61700InstructionSetPortFlag();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
