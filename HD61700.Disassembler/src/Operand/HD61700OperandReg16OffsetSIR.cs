/*
 * Holds an (IX±SX/SY/SZ) or (IZ±SX/SY/SZ) memory operand whose offset is one of the specific
 * registers, and formats it for the listing. CreateItem checks both the index register and the
 * specific register before it fills the fields. Only the direction stays writable afterwards.
 * ToDesc prints enum names, so the output depends on the member names of the register enums.
 */
using System;
using HD61700.Disassembler.Register;
using System.Diagnostics;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// (IX+SX) (IX-SX) (IZ+SX) (IZ-SX) (IX+SY) (IX-SY) (IZ+SY) (IZ-SY) (IX+SZ) (IX-SZ) (IZ+SZ) (IZ-SZ)に相当<br/>
    /// SX、SY、SZによるオフセット指定をするオペランド
    /// </summary>
    public class HD61700OperandReg16OffsetSIR : AHD61700Operand
    {
        /// <summary>
        /// 使用しているIXかIZを取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700WordRegisterType reg16 = HD61700WordRegisterType.Unknown;
        /// <summary>
        /// 使用しているIXかIZを取得
        /// </summary>
        public HD61700WordRegisterType Reg16
        {
            get
            {
                return this.reg16;
            }
        }
        /// <summary>
        /// 使用しているSX、SY、SZの何れかを取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700SIRType regEx;
        /// <summary>
        /// 使用しているSX、SY、SZの何れかを取得
        /// </summary>
        public HD61700SIRType RegEx
        {
            get
            {
                return this.regEx;
            }
        }
        /// <summary>
        /// +-を選択したかのフラグの取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700OffsetDirection dir = HD61700OffsetDirection.Unknown;
        /// <summary>
        /// +-を選択したかのフラグの取得
        /// </summary>
        public HD61700OffsetDirection Direction
        {
            get
            {
                return this.dir;
            }
            set
            {
                this.dir = value;
            }
        }


        #region AHD61700Operand member

        public override string ToDesc
        {
            get
            {
                // The specific register is printed by its enum name after '$'; for example IZ,
                // Minus and SY give "(IZ-$SY)". An Unknown direction prints '?' in place of the
                // sign.
                switch (this.dir)
                {
                    case HD61700OffsetDirection.Plus:
                        return string.Format("({0}+${1})", this.reg16, this.regEx);
                    case HD61700OffsetDirection.Minus:
                        return string.Format("({0}-${1})", this.reg16, this.regEx);
                    default:
                        return string.Format("({0}?${1})", this.reg16, this.regEx);
                }
            }
        }

        #endregion

        /// <summary>
        /// The operand type passed to the base is Reg16OffsetExReg.
        /// </summary>
        public HD61700OperandReg16OffsetSIR()
            : base(HD61700OperandType.Reg16OffsetExReg)
        {
        }

        public static HD61700OperandReg16OffsetSIR CreateItem(HD61700WordRegisterType reg16, HD61700OffsetDirection dir, HD61700SIRType regEx)
        {
            // Any word register other than IX or IZ throws ArgumentException.
            switch (reg16)
            {
                case HD61700WordRegisterType.IX:
                case HD61700WordRegisterType.IZ:
                    break;
                default:
                    throw new ArgumentException("reg16");
            }
            // Any value other than SX, SY or SZ throws, and the message includes the rejected
            // value so that the failing decode can be seen in the exception.
            switch (regEx)
            {
                case HD61700SIRType.SX:
                case HD61700SIRType.SY:
                case HD61700SIRType.SZ:
                    break;
                default:
                    throw new ArgumentException(string.Format("Invalid regEx(={0})", regEx), "regEx");
            }
            var q = new HD61700OperandReg16OffsetSIR();
            q.reg16 = reg16;
            q.dir = dir;
            q.regEx = regEx;
            return q;
        }
    }
}
