/*
 * Check/convert kinds; each W value is its base value plus 0x100.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700ByteCheckConvertType
    {
        CMP = 0x00,
        INV = 0x40,

        CMPW = 0x100,
        INVW = 0x140,

        Unknown = 0xffff
    }
}
