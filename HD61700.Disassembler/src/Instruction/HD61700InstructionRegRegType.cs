/*
 * Register-register kinds, implicitly numbered 0 to 50: sixteen byte forms, sixteen W forms (each
 * its byte form plus 16), then eighteen M forms. ADBCM and SBBCM sit before ANM, so ANM to XRM are
 * their byte form plus 34, not 32.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionRegRegType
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
