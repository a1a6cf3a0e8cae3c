using System;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler
{
    /// <summary>
    /// Bit-field helpers shared by the decoder, the instruction classes and the memory readers.
    /// Most of them are also called as extension methods on byte and byte[].
    /// </summary>
    public static class HD61700DecodeUtils
    {
        /// <summary>
        /// Bit 7 set means a relative-jump byte follows the instruction.
        /// </summary>
        public static bool IsWithJR(this byte code)
        {
            return (code & 0x80) != 0;
        }

        /// <summary>
        /// Signed distance of a relative-jump byte: bit 7 is the sign and the low 7 bits the size,
        /// so 0x10 gives +16 and 0x90 gives -16.
        /// </summary>
        public static int ToJRDistance(this byte code)
        {
            if ((code & 0x80) != 0) return -(code & 0x7F);
            return code & 0x7F;
        }

        /// <summary>
        /// The low five bits give the main register $0 to $31.
        /// </summary>
        public static int ToMainRegister(this byte code)
        {
            return code & 0x1F;
        }

        /// <summary>
        /// Bits 5-7 plus one give the multibyte size, 1 to 8 bytes.
        /// </summary>
        public static int ToMultibyteSize(this byte code)
        {
            return ((code >> 5) & 0x07) + 1;
        }

        /// <summary>
        /// Bits 5-6 give SX, SY or SZ. The pattern with both bits set is no SIR and comes out as an
        /// undefined value, which the operands print as unknown.
        /// </summary>
        public static HD61700SIRType ToSIR(this byte code)
        {
            return (HD61700SIRType)((code >> 5) & 0x03);
        }

        /// <summary>
        /// Bits 5-6 not both set: the byte names a SIR rather than a main register.
        /// </summary>
        public static bool IsExRegister(this byte code)
        {
            return (code & 0x60) != 0x60;
        }

        /// <summary>
        /// Bit 7 set is Minus and clear is Plus, e.g. 0x85 is Minus and 0x05 is Plus.
        /// </summary>
        public static HD61700OffsetDirection ToDirection(this byte code)
        {
            return ((code & 0x80) != 0) ? HD61700OffsetDirection.Minus : HD61700OffsetDirection.Plus;
        }

        /// <summary>
        /// Bit 0 of the opcode picks the 0x100 group and bits 5-6 of the register byte pick the
        /// register within it.
        /// </summary>
        public static HD61700WordRegisterType ToWordRegisterType(byte opCode, byte regByte)
        {
            return (HD61700WordRegisterType)(((opCode & 1) << 8) | (regByte & 0x60));
        }

        public static bool IsEqualAny(this byte code, byte[] candidates)
        {
            return Array.IndexOf(candidates, code) >= 0;
        }

        public static void CheckMinLength(this byte[] data, int siz)
        {
            if (data.Length < siz) throw new Exception("デコードするためのサイズが足りません");
        }

        public static void CheckLengthEqual(this byte[] data, int siz)
        {
            if (data.Length != siz) throw new Exception("デコードするためのサイズが一致しません");
        }

        /// <summary>
        /// For the fixed two-byte forms, which carry no jump byte: a jump flag in the second byte
        /// is refused, so no entry prints a jump target it does not have.
        /// </summary>
        public static void CheckIgnoreJR(this byte[] data)
        {
            if (IsWithJR(data[1])) throw new Exception("JR is not allowed for this code!");
        }

        public static uint AddressMask(uint addr)
        {
            return addr & 0xFFFF;
        }

        /// <summary>
        /// One word per two bytes, low byte first. An odd last byte becomes a word of its own with
        /// a zero high byte.
        /// </summary>
        public static ushort[] ToUInt16Array(this byte[] src)
        {
            var ret = new ushort[(src.Length + 1) / 2];
            for (int i = 0; i < src.Length; i++)
                ret[i / 2] |= (ushort)(src[i] << ((i % 2) * 8));
            return ret;
        }
    }
}
