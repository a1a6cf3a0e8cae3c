namespace HD61700.Disassembler
{
    /// <summary>
    /// Where BytesToOpcode starts and which kind of image it reads.
    /// </summary>
    public class HD61700DisassembleSetting
    {
        /// <summary>
        /// 先頭アドレス
        /// </summary>
        public uint address;

        /// <summary>
        /// true: 内蔵ROMのイメージ（16ビットワード、下位バイトが先）
        /// </summary>
        public bool IsInternalRom { get; set; }
    }
}
