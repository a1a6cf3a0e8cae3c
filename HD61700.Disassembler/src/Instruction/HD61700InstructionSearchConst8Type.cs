/*
 * Constant-operand search kinds SUP and SDN, with Unknown as the fallback.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionSearchConst8Type
    {
        SUP,
        SDN,

        Unknown
    }
}
