/*
 * Decodes the STL form whose only operand is an 8-bit constant in the second byte, printed
 * unmasked. It has no size variants and no jump or multibyte handling.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionStoreLCDConst8 : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.One;

        public override string ToNimonic
            => "STL";

        /// <summary>
        /// Reads Data[1] directly, so any of the 256 byte values can appear.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandByteValue.CreateItem(Data[1]);

        protected HD61700InstructionStoreLCDConst8()
            : base(HD61700InstructionType.StoreLCDConst8)
        {
        }

        public static HD61700InstructionStoreLCDConst8 CreateItem(
            uint addr, byte[] data)
        {
            var result = new HD61700InstructionStoreLCDConst8();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
