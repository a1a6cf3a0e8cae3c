/*
 * Constant-operand port/flag set kinds PPO and PFL, plus Unknown.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionSetPortFlagConst8Type
    {
        PPO,
        PFL,

        Unknown
    }
}
