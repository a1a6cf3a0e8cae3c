/*
 * Decodes PRE, which pairs a word register with a 16-bit constant. Unlike the main-register forms,
 * the register operand receives both OpCode and the second byte, so the opcode also takes part in
 * choosing the register. The constant comes from bytes 2 and 3 in host byte order. The label table
 * from CreateItem is handed to that constant operand.
 */
using System;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionStoreConst16ToWordReg
        : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override string ToNimonic => "PRE";

        public override AHD61700Operand Operand1 =>
            HD61700OperandWordRegister.CreateItem(OpCode, SecondByte);

        public override AHD61700Operand Operand2 =>
            HD61700OperandUInt16Value.CreateItem(
                BitConverter.ToUInt16(Data, 2), refLblTable);

        private AddressLabelTable refLblTable = null;

        protected HD61700InstructionStoreConst16ToWordReg()
            : base(HD61700InstructionType.StoreConst16ToWordReg)
        {
        }

        public static HD61700InstructionStoreConst16ToWordReg CreateItem(
            uint addr, byte[] data, AddressLabelTable refLblTable)
        {
            var result = new HD61700InstructionStoreConst16ToWordReg();
            result.SetAddrAndData(addr, data);
            result.refLblTable = refLblTable;
            return result;
        }
    }
}
