/*
 * Decodes the stack push and pop instructions into PHS, PHU, PPS and PPU, plus their W and M
 * variants, each with one main-register operand taken from the second byte. InstructionType
 * switches on the raw first byte, where 0x26–0x2f and 0x66–0x6f share mnemonics. IsMultibyte
 * switches on OpCode and accepts only 0xe6, 0xe7, 0xee and 0xef. CreateItem checks the byte array
 * length before building the object, and the 0x6x variants must have a third byte.
 */
using System.Collections.Generic;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // ref)apps-j01:p4-10
    public class HD61700InstructionStack
        : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        public HD61000StackInstructionType InstructionType
        {
            get
            {
                // Pairs such as 0x26 and 0x66 give the same mnemonic. The 0x6x form differs here
                // only in the extra length CreateItem demands.
                switch (Data[0])
                {
                    case 0x26:
                    case 0x66:
                        return HD61000StackInstructionType.PHS;
                    case 0x27:
                    case 0x67:
                        return HD61000StackInstructionType.PHU;
                    case 0x2e:
                    case 0x6e:
                        return HD61000StackInstructionType.PPS;
                    case 0x2f:
                    case 0x6f:
                        return HD61000StackInstructionType.PPU;
                    case 0xa6:
                        return HD61000StackInstructionType.PHSW;
                    case 0xa7:
                        return HD61000StackInstructionType.PHUW;
                    case 0xae:
                        return HD61000StackInstructionType.PPSW;
                    case 0xaf:
                        return HD61000StackInstructionType.PPUW;
                    case 0xe6:
                        return HD61000StackInstructionType.PHSM;
                    case 0xe7:
                        return HD61000StackInstructionType.PHUM;
                    case 0xee:
                        return HD61000StackInstructionType.PPSM;
                    case 0xef:
                        return HD61000StackInstructionType.PPUM;
                    default:
                        return HD61000StackInstructionType.Unknown;
                }
            }
        }

        /// <summary>
        /// There is no "???" mapping here, so an unrecognised first byte prints as the enum name
        /// Unknown.
        /// </summary>
        public override string ToNimonic
            => InstructionType.ToString();

        public override bool IsMultibyte
        {
            get
            {
                switch (OpCode)
                {
                    case 0xe6:
                    case 0xe7:
                    case 0xee:
                    case 0xef:
                        return true;
                    default:
                        return false;
                }
            }
        }

        // Isn't first data omitted?
        // Maybe it is skip-condition-flag(3bit, 3/2/1/0).
        // ref) apps-j01:p4-11
        public override int MultibyteSize
            => HD61700DecodeUtils.ToMultibyteSize(LastByte);

        /// <summary>
        /// Data[1] goes to ToMainRegister, and CreateItem's first length check guarantees that this
        /// byte exists.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(Data[1]));

        public HD61700InstructionStack() : base(HD61700InstructionType.Stack)
        {
        }

        /// <summary>
        /// Every form must have at least two bytes, because Operand1 reads Data[1]. The length is
        /// checked before the object is created.
        /// </summary>
        public static HD61700InstructionStack CreateItem(uint addr, byte[] data)
        {
            // Weird check, but it makes code simpler.
            HD61700DecodeUtils.CheckMinLength(data, 2);

            // The four 0x6x codes must also have a third byte. For example, {0x66, 0x02} fails
            // this second check while {0x26, 0x02} passes.
            if (HD61700DecodeUtils.IsEqualAny(data[0],
                new byte[] { 0x66, 0x67, 0x6e, 0x6f }))
                HD61700DecodeUtils.CheckMinLength(data, 3);

            var result = new HD61700InstructionStack();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
