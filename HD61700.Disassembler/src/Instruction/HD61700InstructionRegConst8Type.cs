/*
 * Register-constant operation kinds: sixteen byte forms, then four M forms and Unknown; there are
 * no W forms.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionRegConst8Type
    {
        ADC,
        SBC,
        LD,
        LDC,
        ANC,
        NAC,
        ORC,
        XRC,
        AD,
        SB,
        ADB,
        SBB,
        AN,
        NA,
        OR,
        XR,

        ADBCM,
        SBBCM,

        ADBM,
        SBBM,
        Unknown
    }
}
