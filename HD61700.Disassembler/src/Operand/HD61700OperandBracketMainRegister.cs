/*
 * Operand for memory addressed through a main register, printed as the number in brackets, e.g. 5
 * gives "($5)".
 */
namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// ($0)～($31)に相当、メインレジスタの指すアドレスのオペランド
    /// </summary>
    public class HD61700OperandBracketMainRegister : AHD61700Operand
    {
        private int reg;

        protected HD61700OperandBracketMainRegister()
            : base(HD61700OperandType.BracketMainRegister)
        {
        }

        public static HD61700OperandBracketMainRegister CreateItem(int reg)
        {
            var q = new HD61700OperandBracketMainRegister();
            // The number is stored unchecked, so any int prints as given.
            q.reg = reg;
            return q;
        }

        public override string ToDesc => string.Format("(${0})", this.reg);
    }
}
