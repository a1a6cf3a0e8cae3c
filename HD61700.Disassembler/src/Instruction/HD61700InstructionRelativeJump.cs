using System;
using System.Linq;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Instruction
{
    // ref)00b7, 20-6f, a0-a7
    public class HD61700InstructionRelativeJump : AHD61700Instruction
    {
        /// <summary>
        /// Opcode 0xb7 jumps unconditionally and takes only the target; the other relative jumps
        /// also take a flag operand.
        /// </summary>
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                if (OpCode == 0xb7)
                    return HD61700OperandNumsType.One;
                else
                    return HD61700OperandNumsType.Two;
            }
        }

        /// <summary>
        /// The jump target, which the operands print: the address plus the signed distance plus 1,
        /// wrapped to 16 bits.
        /// </summary>
        public int DestAddr
            => (ushort)(Address + HD61700DecodeUtils.ToJRDistance(Data[1]) + 1);

        // apps-j01:p4-9: reason JRZ and JR are essentially same from CPU's view.
        // I don't know OpCode-b7's purpose, for I don't know the difference from JRZ.
        public override string ToNimonic
            => "JR";

        /// <summary>
        /// Set only through CreateItem; when it is left null, operands are built without a label
        /// table.
        /// </summary>
        private AddressLabelTable refLblTable = null;

        public override AHD61700Operand Operand1
        {
            get
            {
                // The target is DestAddr; e.g. at 0x1000 with distance 0x10 it is 0x1011.
                if (OpCode == 0xb7)
                    return HD61700OperandUInt16Value.CreateItem((ushort)DestAddr, refLblTable);
                else
                    return HD61700OperandFlag.CreateItem(OpCode - 0xb0);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // The one-operand 0xb7 form has no second operand and throws here.
                if (OpCode == 0xb7)
                    throw new InvalidOperationException();
                else
                    return HD61700OperandUInt16Value.CreateItem((ushort)DestAddr, refLblTable);
            }
        }

        protected HD61700InstructionRelativeJump() : base(HD61700InstructionType.RelativeJump)
        {
        }

        /// <summary>
        /// The label table is kept so jump targets can print as labels instead of raw addresses.
        /// </summary>
        public static HD61700InstructionRelativeJump CreateItem(
            uint addr, byte[] src, AddressLabelTable refLblTable)
        {
            var result = new HD61700InstructionRelativeJump();
            result.SetAddrAndData(addr, src);
            result.refLblTable = refLblTable;
            return result;
        }
    }
}
