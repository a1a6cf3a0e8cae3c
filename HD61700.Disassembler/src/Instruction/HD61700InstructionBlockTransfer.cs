/*
 * Decodes the two block-transfer opcodes, mapping 0xD8 to BUP and 0xD9 to BDN from the opcode byte
 * alone, and prints the mnemonic. CreateItem stores the address and bytes before the properties
 * are read.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionBlockTransfer : AHD61700Instruction
    {
        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700InstructionBlockTransferType InstructionType
        {
            get
            {
                switch (this.OpCode)
                {
                    case 0xD8:
                        return HD61700InstructionBlockTransferType.BUP;
                    case 0xD9:
                        return HD61700InstructionBlockTransferType.BDN;
                }
                // Any other opcode yields Unknown, which ToNimonic prints as "???" rather than an
                // enum name.
                return HD61700InstructionBlockTransferType.Unknown;
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (this.InstructionType)
                {
                    case HD61700InstructionBlockTransferType.Unknown:
                        return "???";
                }
                return this.InstructionType.ToString();
            }
        }

        protected HD61700InstructionBlockTransfer()
            : base(HD61700InstructionType.BlockTransfer)
        {
        }

        public static HD61700InstructionBlockTransfer CreateItem(uint addr, byte[] data)
        {
            var q = new HD61700InstructionBlockTransfer();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
