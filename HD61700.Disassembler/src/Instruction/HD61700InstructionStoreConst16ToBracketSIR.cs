/*
 * Decodes STW, which writes a 16-bit constant to a bracketed SIR destination taken from the second
 * byte. Bytes 2 and 3 form the constant through BitConverter in host byte order, so on a
 * little-endian host Data[2]=0x34 and Data[3]=0x12 give 0x1234. The address-label table given to
 * CreateItem is kept and handed to the constant operand.
 */
using System;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Instruction
{
    // ref) app-j01:p4-9
    public class HD61700InstructionStoreConst16ToBracketSIR : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override string ToNimonic
            => "STW";

        /// <summary>
        /// BitConverter.ToUInt16 throws if Data has fewer than four bytes.
        /// </summary>
        public override AHD61700Operand Operand1
            => HD61700OperandUInt16Value.CreateItem(BitConverter.ToUInt16(Data, 2), refLblTable);

        public override AHD61700Operand Operand2
            => HD61700OperandBracketSIR.CreateItem(HD61700DecodeUtils.ToSIR(Data[1]));

        private AddressLabelTable refLblTable = null;

        protected HD61700InstructionStoreConst16ToBracketSIR()
            : base(HD61700InstructionType.StoreConst16ToBracetSIR)
        {
        }

        public static HD61700InstructionStoreConst16ToBracketSIR CreateItem(
            uint addr, byte[] data, AddressLabelTable refLblTable)
        {
            var result = new HD61700InstructionStoreConst16ToBracketSIR();
            result.SetAddrAndData(addr, data);
            result.refLblTable = refLblTable;
            return result;
        }
    }
}
