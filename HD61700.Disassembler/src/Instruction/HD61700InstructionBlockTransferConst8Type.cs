/*
 * Two constant-operand block transfer kinds, with Unkown as the fallback.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionBlockTransferConst8Type
    {
        BUPS,
        BDNS,

        Unkown
    }
}
