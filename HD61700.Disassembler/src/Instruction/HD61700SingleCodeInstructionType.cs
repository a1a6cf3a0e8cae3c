/*
 * Single-byte instruction kinds whose values equal their opcodes, 0xf8 to 0xff.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700SingleCodeInstructionType
    {
        NOP = 0xf8,
        CLT = 0xf9,
        FST = 0xfa,
        SLW = 0xfb,
        CANI = 0xfc,
        RTNI = 0xfd,
        OFF = 0xfe,
        TRP = 0xff,

        Unknown = 0xffff
    }
}
