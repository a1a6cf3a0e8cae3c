/*
 * Decodes the ST form that writes an 8-bit constant to the location named by a bracketed SIR. The
 * constant is the third byte and the SIR comes from the second byte. The constant is printed
 * first, then the destination, so Data must hold at least three bytes.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // ref)apps-j01:p4-8
    public class HD61700InstructionStoreByteToBracketSIR : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override string ToNimonic
            => "ST";

        public override AHD61700Operand Operand1
            => HD61700OperandByteValue.CreateItem(ThirdByte);

        /// <summary>
        /// Wraps the SIR in the bracketed operand type, unlike the plain HD61700OperandSIR used by
        /// the PSR classes.
        /// </summary>
        public override AHD61700Operand Operand2
            => HD61700OperandBracketSIR.CreateItem(
                HD61700DecodeUtils.ToSIR(SecondByte));

        protected HD61700InstructionStoreByteToBracketSIR()
            : base(HD61700InstructionType.StoreConstToBracketSIR)
        {
        }

        public static HD61700InstructionStoreByteToBracketSIR CreateItem(
            uint addr, byte[] data)
        {
            var result = new HD61700InstructionStoreByteToBracketSIR();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
