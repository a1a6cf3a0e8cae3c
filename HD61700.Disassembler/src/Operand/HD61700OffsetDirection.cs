/*
 * Offset sign; StoreRegToReg16OffsetReg takes it from bit 7 of the second byte.
 */
namespace HD61700.Disassembler.Operand
{
    public enum HD61700OffsetDirection
    {
        Plus,
        Minus,

        Unknown
    }
}
