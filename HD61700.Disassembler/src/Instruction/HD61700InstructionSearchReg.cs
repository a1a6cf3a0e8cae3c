/*
 * Decodes the SUP and SDN instructions whose single operand is a main register rather than a
 * constant. Opcodes 0xdc and 0xdd sit exactly 0x80 above the constant forms 0x5c and 0x5d. Any
 * other opcode decodes as Unknown and prints "???". The register number comes from the second
 * byte, and nothing is cached between reads.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionSearchReg : AHD61700Instruction
    {
        public HD61700InstructionSearchRegType InstructionType
        {
            get
            {
                switch (OpCode)
                {
                    case 0xdc:
                        return HD61700InstructionSearchRegType.SUP;
                    case 0xdd:
                        return HD61700InstructionSearchRegType.SDN;
                    default:
                        return HD61700InstructionSearchRegType.Unknown;
                }
            }
        }

        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        public override string ToNimonic
        {
            get
            {
                // SUP and SDN print as their enum names. Unknown becomes the placeholder, the same
                // scheme as the constant variant.
                switch (InstructionType)
                {
                    case HD61700InstructionSearchRegType.Unknown:
                        return "???";
                    default:
                        return InstructionType.ToString();
                }
            }
        }
            

        /// <summary>
        /// The whole second byte goes to ToMainRegister, unlike the classes that mask it with 0x1f
        /// themselves.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandMainRegister.CreateItem(
                HD61700DecodeUtils.ToMainRegister(SecondByte));

        protected HD61700InstructionSearchReg()
            : base(HD61700InstructionType.SearchReg)
        {
        }

        public static HD61700InstructionSearchReg CreateItem(uint curAddr, byte[] data)
        {
            var result = new HD61700InstructionSearchReg();
            result.SetAddrAndData(curAddr, data);
            return result;
        }
    }
}
