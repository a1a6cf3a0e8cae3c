using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// PE、PD、UA、IA、IE、KY、TMなどのバイトレジスタのオペランド
    /// </summary>
    public class HD61700OperandByteRegister : AHD61700Operand
    {
        private HD61700ByteRegisterType typeReg = HD61700ByteRegisterType.Unknown;

        protected HD61700OperandByteRegister()
            : base(HD61700OperandType.ByteRegister)
        {
        }

        /// <summary>
        /// Built like the word registers: bit 0 of the opcode picks the 0x100 group and bits 5-6 of
        /// the register byte the register within it.
        /// </summary>
        public static HD61700OperandByteRegister CreateItem(byte opCodeByte, byte regByte)
        {
            var q = new HD61700OperandByteRegister();
            q.typeReg = (HD61700ByteRegisterType)(((opCodeByte & 1) << 8) | (regByte & 0x60));
            return q;
        }

        public override string ToDesc => this.typeReg.ToString();
    }
}
