/*
 * The two block transfer kinds, with Unknown as the fallback.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionBlockTransferType
    {
        BUP,
        BDN,

        Unknown
    }
}
