/*
 * Models the one-byte instructions with opcodes 0xf8 to 0xff. CreateItem checks the length,
 * rejects any first byte below 0xf8, and stores the address and byte; the mnemonic is then the
 * name of the enum member chosen from OpCode.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.MemoryReader;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionSingleCode : AHD61700Instruction
    {
        public HD61700SingleCodeInstructionType InstructionType
        {
            get
            {
                // Each case maps one opcode to its enum member; any other OpCode, including those
                // below 0xf8, yields Unknown.
                switch(this.OpCode)
                {
                    case 0xf8:
                        return HD61700SingleCodeInstructionType.NOP;

                    case 0xf9:
                        return HD61700SingleCodeInstructionType.CLT;

                    case 0xfa:
                        return HD61700SingleCodeInstructionType.FST;

                    case 0xfb:
                        return HD61700SingleCodeInstructionType.SLW;

                    case 0xfc:
                        return HD61700SingleCodeInstructionType.CANI;

                    case 0xfd:
                        return HD61700SingleCodeInstructionType.RTNI;

                    case 0xfe:
                        return HD61700SingleCodeInstructionType.OFF;

                    case 0xff:
                        return HD61700SingleCodeInstructionType.TRP;

                    default:
                        return HD61700SingleCodeInstructionType.Unknown;
                }
            }
        }

        public override string ToNimonic
        {
            get
            {
                // Example: OpCode 0xfe selects OFF, so the mnemonic is "OFF".
                return this.InstructionType.ToString();
            }
        }

        /// <summary>
        /// Protected, so instances come from CreateItem, which tags them SingeCodeInstruction.
        /// </summary>
        protected HD61700InstructionSingleCode() : base(HD61700InstructionType.SingeCodeInstruction)
        {

        }

        public static HD61700InstructionSingleCode CreateItem(uint addr, byte[] data)
        {
            HD61700DecodeUtils.CheckLengthEqual(data, 1);
            // Only the first byte is tested; 0xf8 to 0xff pass, and InstructionType has a case for
            // each of them.
            if (data[0] < 0xf8) throw new System.Exception("Invalid OpCode!");
            var ret = new HD61700InstructionSingleCode();
            ret.SetAddrAndData(addr, data);
            return ret;
        }
    }
}
