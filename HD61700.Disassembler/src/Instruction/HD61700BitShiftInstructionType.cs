/*
 * Bit-shift kinds whose values step by 0x20; each W member equals its base member plus 0x100.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700BitShiftInstructionType
    {
        ROD = 0x00,
        ROU = 0x20,
        BID = 0x40,
        BIU = 0x60,

        RODW = 0x100,
        ROUW = 0x120,
        BIDW = 0x140,
        BIUW = 0x160,

        Unknown = 0xffff
    }
}
