/*
 * Kinds for the Reg16 plus 8-bit constant form: three stores, three loads, Unkonwn.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionStoreRegToReg16OfsConst8Type
    {
        ST,
        STI,
        STD,
        LD,
        LDI,
        LDD,
        Unkonwn
    }
}
