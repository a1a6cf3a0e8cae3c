/*
 * Byte source shared by the word-based ROM reader and the plain byte reader. Offsets and
 * RemainSize count words in one and bytes in the other; reads are logged until ReadCommit.
 */
namespace HD61700.Disassembler.MemoryReader
{
    public interface IHD61700MemoryReader
    {
        uint CurrentOffset { get; }

        uint CurrentAddress { get; }

        bool IsEnd { get; }

        uint RemainSize { get; }

        byte[] ToRemainCodes { get; }

        byte FirstCode { get; }

        byte SecondCode { get; }

        int GetReadedLegnth { get; }

        byte[] ReadBytes(int siz);

        byte[] ReadRemainCodes();

        void ReadCommit();

        byte[] GetReaded();

        void CheckLength(int siz);
    }
}
