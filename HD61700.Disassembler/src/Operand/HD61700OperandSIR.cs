/*
 * Represents an operand naming one of the SX, SY or SZ registers and renders it as text, with or
 * without a leading '$'. Both fields are set only by the CreateItem factories after construction,
 * so an instance does not change once it is returned. The one-argument factory forwards with the
 * prefix turned on. ToDesc picks the text from the pair of register kind and prefix flag.
 */
using System.Diagnostics;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// SX、SY、SZを使用するオペランド
    /// </summary>
    public class HD61700OperandSIR : AHD61700Operand
    {
        /// <summary>
        /// LDなどで使用するSIRの種類を取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700SIRType typeSIR;
        /// <summary>
        /// LDなどで使用するSIRの種類を取得
        /// </summary>
        public HD61700SIRType ExRegisterType
        {
            // Exposes the kind given to CreateItem; nothing changes it afterwards.
            get
            {
                return this.typeSIR;
            }
        }

        /// <summary>
        /// $付きかどうかのフラグを取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isWithDollar = true;
        /// <summary>
        /// $付きかどうかのフラグを取得
        /// </summary>
        public bool IsWithDollar
        {
            get
            {
                return this.isWithDollar;
            }
        }

        /// <summary>
        /// Protected so instances come only from CreateItem, which sets the register kind.
        /// </summary>
        protected HD61700OperandSIR()
            : base(HD61700OperandType.SIR)
        {
        }

        public static HD61700OperandSIR CreateItem(HD61700SIRType typeSIR)
        {
            // Defaults to the '$'-prefixed form, e.g. "$SX".
            return CreateItem(typeSIR, true);
        }
        public static HD61700OperandSIR CreateItem(HD61700SIRType typeSIR, bool isWithDollar)
        {
            // The object is made first and filled in afterwards, since the constructor takes no
            // register kind.
            var q = new HD61700OperandSIR();
            q.typeSIR = typeSIR;
            // This value replaces the field's default of true, so the flag always comes from the
            // caller.
            q.isWithDollar = isWithDollar;
            return q;
        }

        #region AHD61700Operand member

        public override string ToDesc
        {
            get
            {
                // The prefixed and plain forms differ for unknown kinds too: "$S?" versus "SIR?".
                if (this.isWithDollar)
                {
                    // For example, SY with the prefix returns "$SY".
                    switch (this.typeSIR)
                    {
                        case HD61700SIRType.SX:
                            return "$SX";
                        case HD61700SIRType.SY:
                            return "$SY";
                        case HD61700SIRType.SZ:
                            return "$SZ";
                        default:
                            return "$S?";
                    }
                }
                else
                {
                    // Without the prefix the same kind returns "SY", so callers choose the form
                    // when creating the operand, not when printing it.
                    switch (this.typeSIR)
                    {
                        case HD61700SIRType.SX:
                            return "SX";
                        case HD61700SIRType.SY:
                            return "SY";
                        case HD61700SIRType.SZ:
                            return "SZ";
                        default:
                            return "SIR?";
                    }
                }
            }
        }

        #endregion
    }
}
