/*
 * Decodes the SUP and SDN instructions whose single operand is an 8-bit constant. The opcode alone
 * picks the mnemonic: 0x5c maps to SUP, 0x5d to SDN, and anything else to Unknown, which ToNimonic
 * turns into "???". CreateItem stores the address and bytes, and each property is recomputed from
 * them on every read.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionSearchConst8 : AHD61700Instruction
    {
        public HD61700InstructionSearchConst8Type InstructionType
        {
            get
            {
                switch (OpCode)
                {
                    case 0x5c:
                        return HD61700InstructionSearchConst8Type.SUP;
                    case 0x5d:
                        return HD61700InstructionSearchConst8Type.SDN;
                    default:
                        return HD61700InstructionSearchConst8Type.Unknown;
                }
            }
        }

        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        public override string ToNimonic
        {
            get
            {
                // SUP and SDN print exactly as their enum names. Only Unknown is replaced by the
                // placeholder.
                switch (InstructionType)
                {
                    case HD61700InstructionSearchConst8Type.Unknown:
                        return "???";
                    default:
                        return InstructionType.ToString();
                }
            }
        }

        /// <summary>
        /// The second byte is shown as it is, with no masking, so any of the 256 byte values can
        /// appear as the constant.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandByteValue.CreateItem(SecondByte);

        protected HD61700InstructionSearchConst8()
            : base(HD61700InstructionType.SearchConst8)
        {
        }

        public static HD61700InstructionSearchConst8 CreateItem(
            uint curAddr, byte[] data)
        {
            var result = new HD61700InstructionSearchConst8();
            result.SetAddrAndData(curAddr, data);
            return result;
        }
    }
}
