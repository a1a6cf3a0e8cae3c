/*
 * Decodes a PST instruction whose source is an immediate byte. The byte register comes from the
 * first two bytes and the constant from the third. CreateItem stores the bytes without checks, so
 * Data must already hold three bytes before Operand2 is read.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『PST (xx), xx』命令のクラスです。
    /// </summary>
    public class HD61700InstructionPSTConst8 : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // Uses the same byte register decoding as PST, fed from the opcode and the second
                // byte.
                return HD61700OperandByteRegister.CreateItem(OpCode, SecondByte);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // The whole third byte is used as the constant, with no masking.
                return HD61700OperandByteValue.CreateItem(ThirdByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                return "PST";
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public HD61700InstructionPSTConst8() : base(HD61700InstructionType.PSTConst8)
        {

        }

        /// <summary>
        /// アイテムを生成します。
        /// </summary>
        /// <param name="addr">アドレスです。</param>
        /// <param name="data">データです。</param>
        /// <returns>生成されたアイテムです。</returns>
        public static HD61700InstructionPSTConst8 CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionPSTConst8();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
