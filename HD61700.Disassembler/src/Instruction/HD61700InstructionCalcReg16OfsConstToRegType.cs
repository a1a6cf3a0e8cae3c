/*
 * Calculation kinds for the Reg16-offset constant form, plus Unknown.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionCalcReg16OfsConstToRegType
    {
        ADC,
        SBC,
        AD,
        SB,

        Unknown
    }
}
