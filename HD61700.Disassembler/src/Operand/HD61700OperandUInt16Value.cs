/*
 * Holds a 16-bit jump or call target and prints it either as a label from an optional address
 * table or as a hex address.
 */
using HD61700.Disassembler.Miscellaneous;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// ジャンプ命令のジャンプ先のアドレスを格納するオペランド
    /// </summary>
    public class HD61700OperandUInt16Value : AHD61700Operand
    {
        /// <summary>
        /// 実際のアドレス
        /// </summary>
        public ushort value;
        /// <summary>
        /// アドレスラベルの変換テーブル
        /// </summary>
        private AddressLabelTable refLblTable = null;

        protected HD61700OperandUInt16Value()
            : base(HD61700OperandType.UInt16Value)
        {
        }

        public static HD61700OperandUInt16Value CreateItem(ushort value, AddressLabelTable refLblTable)
        {
            var q = new HD61700OperandUInt16Value();
            q.value = value;
            q.refLblTable = refLblTable;
            return q;
        }

        #region AHD61700Operand member

        public override string ToDesc
        {
            get
            {
                if (this.refLblTable != null)
                {
                    // A label is used only when a table was given and it returns an entry for this
                    // address. Otherwise the address prints as four uppercase hex digits, so
                    // 0x0A3F gives "&H0A3F".
                    var q = this.refLblTable[this.value];
                    if (q != null) return string.Format("#{0}", q.name);
                }
                return string.Format("&H{0:X4}", this.value);
            }
        }

        #endregion
    }
}
