/*
 * Holds a word-register operand whose register is decoded from the opcode byte and a register byte
 * together, and prints the register's enum name.
 */
using System.Diagnostics;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Operand
{
    public class HD61700OperandWordRegister : AHD61700Operand
    {
        /// <summary>
        /// ワードレジスタを取得
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700WordRegisterType typeReg = HD61700WordRegisterType.Unknown;
        /// <summary>
        /// ワードレジスタを取得
        /// </summary>
        public HD61700WordRegisterType WordRegisterType
        {
            get
            {
                return this.typeReg;
            }
        }

        protected HD61700OperandWordRegister()
            : base(HD61700OperandType.WordRegister)
        {
        }

        public static HD61700OperandWordRegister CreateItem(byte opCodeByte, byte regByte)
        {
            var q = new HD61700OperandWordRegister();
            // Decoding both bytes is left to ToWordRegisterType. The result is fixed for the
            // operand's lifetime because the property has no setter.
            q.typeReg = HD61700DecodeUtils.ToWordRegisterType(opCodeByte, regByte);
            return q;
        }

        #region AHD61700Operand member

        public override string ToDesc
        {
            get
            {
                // The listing text is the enum member name; for example the IX member prints "IX".
                return this.typeReg.ToString();
            }
        }

        #endregion
    }
}
