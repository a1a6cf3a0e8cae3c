using System.Diagnostics;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// Base of every operand: made with its kind, and printed through ToDesc.
    /// </summary>
    public abstract class AHD61700Operand
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700OperandType type = HD61700OperandType.Unknown;

        public HD61700OperandType Type => type;

        protected AHD61700Operand(HD61700OperandType type)
        {
            this.type = type;
        }

        /// <summary>
        /// オペランドの表記
        /// </summary>
        public abstract string ToDesc { get; }
    }
}
