/*
 * Operand for an index register plus or minus an 8-bit constant, e.g. IX, Minus and 0x10 give
 * "(IX-&H10)". CreateItem accepts only IX and IZ, and the stored direction, not the value, picks
 * the printed sign.
 */
using System;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// (IX+&amp;H12) (IX-&amp;H12) (IZ+&amp;H12) (IZ-&amp;H12)に相当<br/>
    /// 8ビット定数によるオフセット指定をするオペランド
    /// </summary>
    public class HD61700OperandReg16OffsetByte : AHD61700Operand
    {
        private HD61700WordRegisterType reg16 = HD61700WordRegisterType.Unknown;
        private HD61700OffsetDirection dir = HD61700OffsetDirection.Unknown;
        private byte value;

        protected HD61700OperandReg16OffsetByte()
            : base(HD61700OperandType.Reg16OffsetByte)
        {
        }

        public static HD61700OperandReg16OffsetByte CreateItem(HD61700WordRegisterType reg16, HD61700OffsetDirection dir, byte value)
        {
            // Any other word register, Unknown included, throws ArgumentException, so a bad
            // register fails when the operand is built rather than when it is printed.
            switch (reg16)
            {
                case HD61700WordRegisterType.IX:
                case HD61700WordRegisterType.IZ:
                    break;
                default:
                    throw new ArgumentException("reg16");
            }
            var q = new HD61700OperandReg16OffsetByte();
            q.reg16 = reg16;
            q.dir = dir;
            q.value = value;
            return q;
        }

        public override string ToDesc
        {
            get
            {
                // The offset is always two hex digits and is never read as signed: 0xFF prints as
                // "&HFF", not -1.
                var ofs = HD61700OperandByteValue.CreateItem(this.value).ToDesc;
                switch (this.dir)
                {
                    case HD61700OffsetDirection.Plus:
                        return string.Format("({0}+{1})", this.reg16, ofs);
                    case HD61700OffsetDirection.Minus:
                        return string.Format("({0}-{1})", this.reg16, ofs);
                    // A direction other than Plus or Minus still prints, with '?' in place of the
                    // sign, e.g. "(IZ?&H10)".
                    default:
                        return string.Format("({0}?{1})", this.reg16, ofs);
                }
            }
        }
    }
}
