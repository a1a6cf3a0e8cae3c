/*
 * Decodes the PSR form that loads a five-bit constant into an SIR, with both operands taken from
 * the second byte. The SIR is printed first, then the constant.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // ref) apps-j01:p4-5
    public class HD61700InstructionStoreConst5ToSIR : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override string ToNimonic
            => "PSR";

        public override AHD61700Operand Operand1
            => HD61700OperandSIR.CreateItem(HD61700DecodeUtils.ToSIR(SecondByte), false);

        /// <summary>
        /// Masking with 0x1f keeps the constant in 0–31. For example, second byte 0xa5 gives
        /// constant 5, and the SIR comes from ToSIR(0xa5).
        /// </summary>
        public override AHD61700Operand Operand2
            => HD61700OperandByteValue.CreateItem(
                (byte)(SecondByte & 0x1f));

        public HD61700InstructionStoreConst5ToSIR()
            : base(HD61700InstructionType.StoreConst5ToSIR)
        {
        }

        // Second-byte is above 0x7f.
        public static HD61700InstructionStoreConst5ToSIR CreateItem(
            uint curAddr, byte[] data)
        {
            var result = new HD61700InstructionStoreConst5ToSIR();
            result.SetAddrAndData(curAddr, data);
            return result;
        }
    }
}
