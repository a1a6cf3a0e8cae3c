/*
 * Decodes the PPO and PFL forms whose operand is an 8-bit constant in the third byte. Bits 5–6 of
 * the second byte choose the operation. This class has no size suffix and no jump or multibyte
 * handling. ToNimonic maps the enum back to a string, so the bit values 0x20 and 0x60 print "???".
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // apps-j01:p2-17
    public class HD61700InstructionSetPortFlagConst8 : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        // ref) apps-j01:p4-7(3rd-param's value)
        public HD61700InstructionSetPortFlagConst8Type InstructionType
        {
            get
            {
                // Only bits 5–6 count. For example, second byte 0x40 gives PFL, while 0x1f masks
                // to 0x00 and gives PPO.
                switch (Data[1] & 0x60)
                {
                    case 0x00:
                        return HD61700InstructionSetPortFlagConst8Type.PPO;
                    case 0x40:
                        return HD61700InstructionSetPortFlagConst8Type.PFL;
                    default:
                        return HD61700InstructionSetPortFlagConst8Type.Unknown;
                }
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (InstructionType)
                {
                    case HD61700InstructionSetPortFlagConst8Type.PFL:
                        return "PFL";
                    case HD61700InstructionSetPortFlagConst8Type.PPO:
                        return "PPO";
                    default:
                        return "???";
                }
            }
        }

        /// <summary>
        /// Data must hold at least three bytes. The constant is printed unmasked.
        /// </summary>
        public override AHD61700Operand Operand1 => 
            HD61700OperandByteValue.CreateItem(Data[2]);

        protected HD61700InstructionSetPortFlagConst8()
            : base(HD61700InstructionType.SetPortFlagConst8)
        {
        }

        public static HD61700InstructionSetPortFlagConst8 CreateItem(
            uint addr, byte[] data)
        {
            var result = new HD61700InstructionSetPortFlagConst8();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
