/*
 * Decodes the HD61700 return instruction, which always prints as RTN. Opcode 0xf7 has no operand.
 * Any other opcode has one flag operand numbered by its offset from 0xf0, and OperandNumType and
 * Operand1 make the same split.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionReturn : AHD61700Instruction
    {
        public override string ToNimonic
            => "RTN";

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                // In the case opcode-f7
                if (OpCode == 0xf7)
                    return HD61700OperandNumsType.None;
                else
                    return HD61700OperandNumsType.One;
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // Reading the operand of the operand-less 0xf7 form throws. Otherwise, for
                // example, opcode 0xf3 gives flag 3.
                if (OpCode == 0xf7)
                    throw new InvalidOperationException();
                // apps-j01:p4-12
                return HD61700OperandFlag.CreateItem(OpCode - 0xf0);
            }
        }

        protected HD61700InstructionReturn() : base(HD61700InstructionType.Return)
        { }

        public static HD61700InstructionReturn CreateItem(uint addr, byte[] data)
        {
            var result = new HD61700InstructionReturn();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
