/*
 * Operand for a main register, printed as '$' and the number; "02 65 03" decodes to "LD $5,$3".
 */
namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// $0～$31のメインレジスタのオペランド
    /// </summary>
    public class HD61700OperandMainRegister : AHD61700Operand
    {
        private int reg;

        protected HD61700OperandMainRegister()
            : base(HD61700OperandType.MainRegster)
        {
        }

        public static HD61700OperandMainRegister CreateItem(int reg)
        {
            var q = new HD61700OperandMainRegister();
            // The number is stored unchecked, so any int prints as given.
            q.reg = reg;
            return q;
        }

        public override string ToDesc => string.Format("${0}", this.reg);
    }
}
