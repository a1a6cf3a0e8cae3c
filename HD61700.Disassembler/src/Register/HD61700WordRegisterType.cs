/*
 * Word register ids stepping by 0x20, with a second set from 0x100; the store decoders use IX and
 * IZ.
 */
namespace HD61700.Disassembler.Register
{
    public enum HD61700WordRegisterType
    {
        IX = 0x00,
        IY = 0x20,
        IZ = 0x40,
        US = 0x60,
        SS = 0x100,
        R120 = 0x120,
        R140 = 0x140,
        R160 = 0x160,
        Unknown = 0xffff
    }
}
