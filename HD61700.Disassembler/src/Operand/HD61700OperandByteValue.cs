namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// 8ビット定数のオペランド
    /// </summary>
    public class HD61700OperandByteValue : AHD61700Operand
    {
        private byte value;

        protected HD61700OperandByteValue()
            : base(HD61700OperandType.ByteValue)
        {
        }

        public static HD61700OperandByteValue CreateItem(byte value)
        {
            var q = new HD61700OperandByteValue();
            q.value = value;
            return q;
        }

        /// <summary>
        /// Two hex digits in the &amp;H form, e.g. 0x0A gives "&amp;H0A".
        /// </summary>
        public override string ToDesc => string.Format("&H{0:X2}", this.value);
    }
}
