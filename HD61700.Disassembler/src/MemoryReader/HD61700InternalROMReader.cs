/*
 * Reads instruction bytes from a ROM image held as 16-bit words, where addresses, offsets and
 * RemainSize all count words. Reads are tentative: ReadByte hands out the low then the high byte
 * of each word and logs it in lstReaded, while curAddr stays put until ReadCommit moves past every
 * touched word. FirstCode and SecondCode peek at the committed word and ignore pending reads.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;

namespace HD61700.Disassembler.MemoryReader
{
    public class HD61700InternalROMReader : IHD61700MemoryReader
    {
        /// <summary>
        /// Word address of src[0]; subtracted from curAddr to index src.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint startAddr;

        /// <summary>
        /// Committed word address; only ReadCommit moves it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint curAddr;

        /// <summary>
        /// Words fully used by the pending read; ReadByte adds it to CurrentOffset when indexing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint sideOfs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ushort[] src;
        public uint CurrentOffset
        {
            get
            {
                return this.curAddr - this.startAddr;
            }
        }
        public uint CurrentAddress
        {
            get
            {
                return this.curAddr;
            }
        }

        public bool IsEnd
        {
            get
            {
                // Adding sideOfs lets a pending read that has used the last word report the end
                // before commit: with 4 words, offset 3 and sideOfs 1, 4 >= 4 holds.
                return (this.curAddr + this.sideOfs - this.startAddr) >= this.src.Length;
            }
        }
        public uint RemainSize
        {
            get
            {
                // Pending reads are not deducted here; CheckLength and ReadRemainCodes take them
                // off.
                return (uint)this.src.Length - (this.curAddr - this.startAddr);
            }
        }
        public byte[] ToRemainCodes
        {
            get
            {
                // Each remaining word gives two bytes, low byte first.
                var ret = new byte[this.RemainSize * 2];
                for (uint i = 0; i < this.RemainSize; i++)
                {
                    ret[i * 2] = (byte)(this.src[this.CurrentOffset + i] & 0xff);
                    ret[i * 2 + 1] = (byte)(this.src[this.CurrentOffset + i] >> 8);
                }
                return ret;
            }
        }
        public static HD61700InternalROMReader Create(uint addr, byte[] src)
        {
            var ret     = new HD61700InternalROMReader();
            ret.curAddr = ret.startAddr = addr;
            ret.src     = src.ToUInt16Array();
            return ret;
        }
        public byte FirstCode
        {
            get
            {
                this.CheckLength(1);
                return (byte)(this.src[this.CurrentOffset] & 0xff);
            }
        }

        public byte SecondCode
        {
            get
            {
                this.CheckLength(1);
                // Same word as FirstCode, so CheckLength(1) is enough.
                return (byte)(this.src[this.CurrentOffset] >> 8);
            }
        }

        private List<byte> lstReaded = new List<byte>();

        private WordSide side = WordSide.First;

        public byte ReadByte()
        {
            this.CheckLength(1);

            byte ret = 0;
            switch(this.side)
            {
                case WordSide.First:
                    // src is indexed from the start address, as FirstCode does.
                    ret  = (byte)(this.src[this.CurrentOffset + this.sideOfs] & 0xff);
                    this.side = WordSide.Second;
                    break;

                case WordSide.Second:
                    ret  = (byte)(this.src[this.CurrentOffset + this.sideOfs] >> 8);
                    // Only the high byte steps on to the next word.
                    this.sideOfs++;
                    this.side = WordSide.First;
                    break;
            }
            this.lstReaded.Add(ret);
            return ret;
        }

        public byte[] ReadBytes(int siz)
        {
            // The whole size is checked first, so a short request throws before any byte is
            // logged.
            this.CheckLength(siz);

            var tmp = new List<byte>();
            for (int i = 0; i < siz; i++)
                tmp.Add(this.ReadByte());

            return tmp.ToArray();
        }

        public byte[] ReadRemainCodes()
        {
            var tmp = new List<byte>();
            // RemainSize counts words: two bytes each, less those already read.
            for (int siz = (int)this.RemainSize * 2 - this.lstReaded.Count, i = 0; i < siz; i++)
                tmp.Add(this.ReadByte());
            
            return tmp.ToArray();
        }

        public void ReadCommit()
        {
            // A commit advances past every word the read touched, so each word is used once, then
            // resets to the low byte of the next word.
            if (this.lstReaded.Count != 0) this.curAddr += (uint)(this.lstReaded.Count + 1) / 2;
            // Example: three pending bytes move curAddr by (3+1)/2 = 2 words, dropping the unread
            // high byte of the second; the log is cleared only after that count is taken.
            this.lstReaded.Clear();
            this.sideOfs = 0;
            this.side = WordSide.First;
        }

        public int GetReadedLegnth
        {
            get
            {
                return this.lstReaded.Count;
            }
        }

        public byte[] GetReaded()
        {
            return this.lstReaded.ToArray();
        }

        /// <summary>
        /// Example: two words left and one byte pending leave 2*2-1 = 3 bytes, so CheckLength(3)
        /// passes and CheckLength(4) throws.
        /// </summary>
        public void CheckLength(int siz)
        {
            // RemainSize counts words, so it is doubled to compare against a byte count. Bytes
            // already read but not yet committed are taken off.
            if ((this.RemainSize * 2) - this.lstReaded.Count < siz) throw new System.Exception("デコードするためのサイズが足りません");
        }
    }
}
