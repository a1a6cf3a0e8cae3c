/*
 * Load kinds LDL, LDLW and LDLM, with Unknown as the fallback.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionLoadLCDType
    {
        LDL,
        LDLW,
        LDLM,

        Unknown
    }
}
