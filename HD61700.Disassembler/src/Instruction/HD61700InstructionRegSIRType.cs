/*
 * Register-SIR kinds with the same members in the same order as HD61700InstructionRegRegType, so
 * equal names have equal values; W forms are byte form plus 16, and ANM to XRM are byte form plus
 * 34.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionRegSIRType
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
        ADCW,
        SBCW,
        LDW,
        LDCW,
        ANCW,
        NACW,
        ORCW,
        XRCW,
        ADW,
        SBW,
        ADBW,
        SBBW,
        ANW,
        NAW,
        ORW,
        XRW,
        ADCM,
        SBCM,
        LDM,
        LDCM,
        ANCM,
        NACM,
        ORCM,
        XRCM,
        ADM,
        SBM,
        ADBM,
        SBBM,
        ADBCM,
        SBBCM,
        ANM,
        NAM,
        ORM,
        XRM,

        Unknown
    }
}
