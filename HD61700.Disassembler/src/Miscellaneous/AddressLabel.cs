/*
 * Holds one label name for an address; instances come only from CreateItem, since the constructor
 * is protected.
 */
namespace HD61700.Disassembler.Miscellaneous
{
    /// <summary>
    /// アドレスに付けるラベル
    /// </summary>
    public class AddressLabel
    {
        /// <summary>
        /// ラベル名（'#'なし）
        /// </summary>
        public string name;

        protected AddressLabel()
        {
        }

        public static AddressLabel CreateItem(string name)
        {
            var q = new AddressLabel();
            // Stored as given, with no check for null or empty.
            q.name = name;
            return q;
        }
    }
}
