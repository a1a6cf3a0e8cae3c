/*
 * Load kinds: LD, LDI and LDD in byte, W and M forms, plus Unknown.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionLoadType
    {
        LD,
        LDI,
        LDD,
        LDW,
        LDIW,
        LDDW,
        LDM,
        LDIM,
        LDDM,

        Unknown
    }
}
