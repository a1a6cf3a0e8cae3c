/*
 * Decodes the call instructions 0x70–0x77, each three bytes long, with a 16-bit target after the
 * opcode. Opcode 0x77 has the address as its only operand. Opcodes 0x70–0x76 put a flag operand,
 * numbered by the opcode minus 0x70, before the address. The label table given to CreateItem is
 * passed to each address operand so that the target can print as a label.
 */
using System;
using HD61700.Disassembler.Miscellaneous;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionCall : AHD61700Instruction
    {
        public override string ToNimonic
        {
            get
            {
                return "CAL";
            }
        }

        /// <summary>
        /// ジャンプ先アドレスを取得
        /// </summary>
        public int DestAddr
        {
            get
            {
                // BitConverter reads bytes 1 and 2 in the host's byte order; on a little-endian
                // host the bytes 0x77 0x34 0x12 give 0x1234.
                return BitConverter.ToUInt16(this.Data, 1);
            }
        }

        /// <summary>
        /// アドレスラベルの変換テーブル
        /// </summary>
        private AddressLabelTable refLblTable = null;

        protected HD61700InstructionCall()
            : base(HD61700InstructionType.Call)
        {
        }


        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                // 0x77 is the unconditional form with only the address; 0x70-0x76 also carry a
                // flag operand.
                if (this.OpCode == 0x77) return HD61700OperandNumsType.One;
                else return HD61700OperandNumsType.Two;
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                if (this.OpCode == 0x77)
                    return HD61700OperandUInt16Value.CreateItem(BitConverter.ToUInt16(this.Data, 1), this.refLblTable);
                else
                    return HD61700OperandFlag.CreateItem(this.OpCode - 0x70);
            }
        }
        public override AHD61700Operand Operand2
        {
            get
            {
                // The unconditional form has no second operand.
                if (this.OpCode == 0x77) throw new InvalidOperationException();
                return HD61700OperandUInt16Value.CreateItem(BitConverter.ToUInt16(this.Data, 1), this.refLblTable);
            }
        }


        public static HD61700InstructionCall CreateItem(uint addr, byte[] src, AddressLabelTable refLblTable)
        {
            // Exactly three bytes are required and the opcode must lie in 0x70–0x77, so DestAddr
            // and the operands can read bytes 1 and 2.
            HD61700DecodeUtils.CheckLengthEqual(src, 3);
            if (src[0] < 0x70 || src[0] > 0x77) throw new Exception("Invalid OpCode!");

            var q = new HD61700InstructionCall();
            q.SetAddrAndData(addr, src);
            // A null table is accepted; the address operand then prints the target in hex.
            q.refLblTable = refLblTable;
            return q;
        }
    }
}
