/*
 * Which byte of a ROM word is read next: First low, Second high.
 */
namespace HD61700.Disassembler.MemoryReader
{
    public enum WordSide
    {
        First,
        Second
    }
}
