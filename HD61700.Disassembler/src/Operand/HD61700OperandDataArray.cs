/*
 * Operand for the raw bytes of a DB line; each byte is printed through the byte-value operand, so
 * it gets the two-digit &H form.
 */
using System.Linq;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// DB行のバイト列のオペランド
    /// </summary>
    public class HD61700OperandDataArray : AHD61700Operand
    {
        /// <summary>
        /// An empty array prints as an empty string.
        /// </summary>
        private byte[] data = new byte[0];

        protected HD61700OperandDataArray()
            : base(HD61700OperandType.DataArray)
        {
        }

        public static HD61700OperandDataArray CreateItem(byte[] data)
        {
            var q = new HD61700OperandDataArray();
            // The caller's array is kept by reference, so later changes to it show in the text.
            q.data = data;
            return q;
        }

        /// <summary>
        /// The bytes in the &amp;H form, comma-separated, e.g. "&amp;H12,&amp;H34".
        /// </summary>
        public override string ToDesc => string.Join(",", this.data.Select(b => HD61700OperandByteValue.CreateItem(b).ToDesc));
    }
}
