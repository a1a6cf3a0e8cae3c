/*
 * Holds an (IX±reg) or (IZ±reg) memory operand whose offset is a main register, and formats it for
 * the disassembly listing. CreateItem validates the index register and the register number before
 * it fills the fields. After creation only the direction can change, through its setter. ToDesc
 * builds the text from all three fields.
 */
using System;
using HD61700.Disassembler.Register;
using System.Diagnostics;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// (IX+$C5) (IX-$C5) (IZ+$C5) (IZ-$C5)に相当<br/>
    /// メインレジスタによるオフセット指定をするオペランド
    /// </summary>
    public class HD61700OperandReg16OffsetMainReg : AHD61700Operand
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
        /// オフセットに使用するメインレジスタの番号を取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int regC5;
        /// <summary>
        /// オフセットに使用するメインレジスタの番号を取得
        /// </summary>
        public int RegC5
        {
            get
            {
                return this.regC5;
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
                // The register number is printed in decimal after '$', so IX, Plus and 31 give
                // "(IX+$31)". A direction left Unknown prints '?' in place of the sign.
                switch (this.dir)
                {
                    case HD61700OffsetDirection.Plus:
                        return string.Format("({0}+${1})", this.reg16, this.regC5);
                    case HD61700OffsetDirection.Minus:
                        return string.Format("({0}-${1})", this.reg16, this.regC5);
                    default:
                        return string.Format("({0}?${1})", this.reg16, this.regC5);
                }
            }
        }

        #endregion

        public HD61700OperandReg16OffsetMainReg()
            : base(HD61700OperandType.Reg16OffsetMainReg)
        {
        }

        public static HD61700OperandReg16OffsetMainReg CreateItem(HD61700WordRegisterType reg16, HD61700OffsetDirection dir, int regC5)
        {
            // Only IX and IZ are accepted; Unknown or any other word register throws
            // ArgumentException.
            switch (reg16)
            {
                case HD61700WordRegisterType.IX:
                case HD61700WordRegisterType.IZ:
                    break;
                default:
                    throw new ArgumentException("reg16");
            }
            // Register numbers above 0x1F (31) throw, which matches the five-bit register field
            // used by the instruction decoders.
            if (regC5 > 0x1F) throw new ArgumentException("c5");
            var q = new HD61700OperandReg16OffsetMainReg();
            q.reg16 = reg16;
            q.dir = dir;
            q.regC5 = regC5;
            return q;
        }
    }
}
