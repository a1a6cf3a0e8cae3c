/*
 * Stack instruction kinds, in byte, W and M groups of four, plus Unknown.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61000StackInstructionType
    {
        PHS,
        PHU,
        PPS,
        PPU,

        PHSW,
        PHUW,
        PPSW,
        PPUW,

        PHSM,
        PHUM,
        PPSM,
        PPUM,

        Unknown
    }
}
