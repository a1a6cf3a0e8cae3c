using System.Collections.Generic;
using HD61700.Disassembler.Miscellaneous;

namespace HD61700.Disassembler.Table
{
    /// <summary>
    /// アドレスラベルの変換テーブル
    /// </summary>
    public class AddressLabelTable
    {
        private Dictionary<ushort, AddressLabel> labels = new Dictionary<ushort, AddressLabel>();

        /// <summary>
        /// The label at a 16-bit address, or null where there is none. Setting one adds or
        /// replaces it.
        /// </summary>
        public AddressLabel this[ushort addr]
        {
            get
            {
                AddressLabel ret;
                return this.labels.TryGetValue(addr, out ret) ? ret : null;
            }
            set
            {
                this.labels[addr] = value;
            }
        }
    }
}
