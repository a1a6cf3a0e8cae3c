/*
 * Reads instruction bytes from a plain byte array, where addresses and offsets count bytes. Unlike
 * the word-based reader, ReadBytes and ReadRemainCodes move curAddr at once and also log the
 * bytes, and ReadCommit only clears that log. FirstCode and SecondCode therefore peek at the bytes
 * after any pending read.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;

namespace HD61700.Disassembler.MemoryReader
{
    public class HD61700MemoryByteReader : IHD61700MemoryReader
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint startAddr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint curAddr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        byte[] src;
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
                return (this.curAddr - this.startAddr) >= this.src.Length;
            }
        }
        public uint RemainSize
        {
            get
            {
                return (uint)this.src.Length - (this.curAddr - this.startAddr);
            }
        }
        public byte[] ToRemainCodes
        {
            get
            {
                var ret = new byte[this.RemainSize];
                // Copies without moving curAddr or touching the log.
                System.Array.Copy(this.src, this.CurrentOffset, ret, 0, this.RemainSize);
                return ret;
            }
        }

        public byte FirstCode
        {
            get
            {
                this.CheckLength(1);
                return this.src[this.CurrentOffset];
            }
        }

        public byte SecondCode
        {
            get
            {
                // Needs two bytes left, since the second byte is a separate array element.
                this.CheckLength(2);
                return this.src[this.CurrentOffset + 1];
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<byte> lstReaded = new List<byte>();

        public int GetReadedLegnth
        {
            get
            {
                return this.lstReaded.Count;
            }
        }

        public static HD61700MemoryByteReader Create(uint addr, byte[] src)
        {
            var ret = new HD61700MemoryByteReader();
            ret.curAddr = ret.startAddr = addr;
            ret.src     = src;
            return ret;
        }
        public byte[] ReadBytes(int siz)
        {
            // Throws before copying when fewer than siz bytes remain, so a failed read changes no
            // state. Example: ten bytes from 0x1000, ReadBytes(3) leaves curAddr 0x1003 and
            // RemainSize 7.
            this.CheckLength(siz);

            var ret = new byte[siz];
            Array.Copy(this.src, this.CurrentOffset, ret, 0, siz);
            this.curAddr += (uint)siz;
            this.lstReaded.AddRange(ret);
            return ret;
        }

        public byte[] ReadRemainCodes()
        {
            var ret = new byte[this.RemainSize];
            Array.Copy(this.src, this.CurrentOffset, ret, 0, this.RemainSize);
            // Consumes everything, so IsEnd is true afterwards.
            this.curAddr += this.RemainSize;
            this.lstReaded.AddRange(ret);
            return ret;
        }

        public void ReadCommit()
        {
            // curAddr already moved during the reads, so committing only forgets the logged bytes.
            this.lstReaded.Clear();
        }

        public byte[] GetReaded()
        {
            return this.lstReaded.ToArray();
        }

        public void CheckLength(int siz)
        {
            if (this.RemainSize < siz) throw new System.Exception("デコードするためのサイズが足りません");
        }
    }
}
