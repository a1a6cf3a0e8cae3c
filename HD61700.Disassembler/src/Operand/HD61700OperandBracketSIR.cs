using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// ($SX) ($SY) ($SZ)に相当、SIRの指すアドレスのオペランド
    /// </summary>
    public class HD61700OperandBracketSIR : AHD61700Operand
    {
        private HD61700SIRType sir;

        protected HD61700OperandBracketSIR()
            : base(HD61700OperandType.BracketSIR)
        {
        }

        public static HD61700OperandBracketSIR CreateItem(HD61700SIRType sir)
        {
            var q = new HD61700OperandBracketSIR();
            q.sir = sir;
            return q;
        }

        /// <summary>
        /// Written as the SIR operand with its '$', in brackets; an unknown kind gives "($S?)".
        /// </summary>
        public override string ToDesc => string.Format("({0})", HD61700OperandSIR.CreateItem(this.sir).ToDesc);
    }
}
