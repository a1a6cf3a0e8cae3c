/*
 * Placeholder operand of the Unknown kind; it holds no state and always prints "???".
 */
namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// オペランドを持たない命令の既定のオペランド
    /// </summary>
    public class HD61700OperandUnknown : AHD61700Operand
    {
        protected HD61700OperandUnknown()
            : base(HD61700OperandType.Unknown)
        {
        }

        public static HD61700OperandUnknown CreateItem()
        {
            return new HD61700OperandUnknown();
        }

        public override string ToDesc => "???";
    }
}
