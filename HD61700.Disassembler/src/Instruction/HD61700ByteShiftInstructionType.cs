/*
 * Byte-shift kinds whose values step by 0x20; each W member equals its base member plus 0x100.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700ByteShiftInstructionType
    {
        DID = 0x00,
        DIU = 0x20,
        BYD = 0x40,
        BYU = 0x60,

        DIDW = 0x100,
        DIUW = 0x120,
        BYDW = 0x140,
        BYUW = 0x160,

        Unknown = 0xffff
    }
}
