/*
 * Decodes the one-operand block-transfer instructions that take an 8-bit constant. The opcode
 * selects BUPS or BDNS, the mnemonic text follows from that choice, and the constant becomes the
 * single operand. Instances are built through CreateItem, which stores the address and bytes
 * before any property is read.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionBlockTransferConst8 : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                // Always one operand, the constant that Operand1 returns.
                return HD61700OperandNumsType.One;
            }
        }

        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700InstructionBlockTransferConst8Type InstuctionType
        {
            get
            {
                switch (this.OpCode)
                {
                    // 0x58 and 0x59 decode here; the constant operand is the second byte.
                    case 0x58:
                        return HD61700InstructionBlockTransferConst8Type.BUPS;
                    case 0x59:
                        return HD61700InstructionBlockTransferConst8Type.BDNS;
                }
                // Any other opcode falls through to Unkown, which ToNimonic prints as "???".
                return HD61700InstructionBlockTransferConst8Type.Unkown;
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (this.InstuctionType)
                {
                    case HD61700InstructionBlockTransferConst8Type.BUPS:
                        return "BUPS";
                    case HD61700InstructionBlockTransferConst8Type.BDNS:
                        return "BDNS";
                }
                return "???";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // Data[1] is read directly, so data must hold at least two bytes.
                return HD61700OperandByteValue.CreateItem(this.Data[1]);
            }
        }

        /// <summary>
        /// Protected so that CreateItem, which sets the address and bytes, is the only way to build
        /// one.
        /// </summary>
        protected HD61700InstructionBlockTransferConst8()
            : base(HD61700InstructionType.BlockTransferConst8)
        {
        }

        public static HD61700InstructionBlockTransferConst8 CreateItem(uint addr, byte[] data)
        {
            var q = new HD61700InstructionBlockTransferConst8();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
