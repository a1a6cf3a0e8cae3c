using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Operand
{
    /// <summary>
    /// ジャンプ・コール・リターンの条件フラグのオペランド
    /// </summary>
    public class HD61700OperandFlag : AHD61700Operand
    {
        private HD61700FlagType flag = HD61700FlagType.Unknown;

        protected HD61700OperandFlag()
            : base(HD61700OperandType.Flag)
        {
        }

        /// <summary>
        /// The number is the low three bits of the opcode: 0 is Z up to 6 is LNZ.
        /// </summary>
        public static HD61700OperandFlag CreateItem(int flag)
        {
            var q = new HD61700OperandFlag();
            q.flag = (HD61700FlagType)flag;
            return q;
        }

        public override string ToDesc => this.flag.ToString();
    }
}
