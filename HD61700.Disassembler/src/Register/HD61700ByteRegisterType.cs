/*
 * Byte register ids stepping by 0x20, with a second set from 0x100.
 */
namespace HD61700.Disassembler.Register
{
    public enum HD61700ByteRegisterType
    {
        PE = 0x00,
        PD = 0x20,
        R40 = 0x40,
        UA = 0x60,
        IA = 0x100,
        IE = 0x120,
        KY = 0x140,
        TM = 0x160,
        Unknown = 0xffff
    }
}
