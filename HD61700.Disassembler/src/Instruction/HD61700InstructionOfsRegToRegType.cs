/*
 * Offset-register calculation kinds: four byte forms, their W forms, then Unknown.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionOfsRegToRegType
    {
        ADC,
        SBC,
        AD,
        SB,
        ADCW,
        SBCW,
        ADW,
        SBW,

        Unknown
    }
}
