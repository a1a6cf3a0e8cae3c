/*
 * Decodes LDW, which loads a 16-bit constant into a main register. The register comes from Data[1]
 * through ToMainRegister and is listed first. The constant follows it, read from bytes 2 and 3.
 */
using System;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionStoreConst16ToReg : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override string ToNimonic => "LDW";

        public override AHD61700Operand Operand1 =>
            HD61700OperandMainRegister.CreateItem(
                HD61700DecodeUtils.ToMainRegister(Data[1]));

        /// <summary>
        /// Reads Data[2] and Data[3] in host byte order, for example 0x34, 0x12 gives 0x1234 on a
        /// little-endian host. It throws if Data is shorter than four bytes. The stored label table
        /// is passed along with the value.
        /// </summary>
        public override AHD61700Operand Operand2 =>
            HD61700OperandUInt16Value.CreateItem(
                BitConverter.ToUInt16(Data, 2), refLblTable);

        private AddressLabelTable refLblTable = null;

        protected HD61700InstructionStoreConst16ToReg()
            : base(HD61700InstructionType.StoreConst16ToReg)
        {
        }

        public static HD61700InstructionStoreConst16ToReg CreateItem(
            uint addr, byte[] data, AddressLabelTable refLblTable)
        {
            var result = new HD61700InstructionStoreConst16ToReg();
            result.SetAddrAndData(addr, data);
            // The table is assigned after SetAddrAndData and before the item is returned, so
            // Operand2 sees it on every read.
            result.refLblTable = refLblTable;
            return result;
        }
    }
}
