/*
 * Flag conditions numbered 0 to 6, with Unknown set to 0xff.
 */
namespace HD61700.Disassembler.Register
{
    public enum HD61700FlagType
    {
        Z,
        NC,
        LZ,
        UZ,
        NZ,
        C,
        LNZ,

        Unknown = 0xff
    }
}
