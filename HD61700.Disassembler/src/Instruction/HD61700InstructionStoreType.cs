/*
 * Store kinds in byte, W and M groups; STType decodes opcodes into these.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionStoreType
    {
        ST,
        STI,
        STD,
        STW,
        STIW,
        STDW,
        STM,
        STIM,
        STDM,

        Unknown
    }
}
