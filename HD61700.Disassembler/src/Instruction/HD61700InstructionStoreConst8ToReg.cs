/*
 * Decodes ST, which stores an 8-bit constant from the third byte into the main register named by
 * the second byte. Operand1 is the constant and Operand2 the register. The printed order is
 * therefore value then register, the reverse of their positions in the data.
 */
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    // ref) apps-j01:p4-5
    public class HD61700InstructionStoreConst8ToReg: AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
            => HD61700OperandNumsType.Two;

        public override AHD61700Operand Operand1
            => HD61700OperandByteValue.CreateItem(Data[2]);

        public override AHD61700Operand Operand2
            => HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(Data[1]));

        public override string ToNimonic => "ST";

        protected HD61700InstructionStoreConst8ToReg()
            : base(HD61700InstructionType.StoreConst8ToReg)
        {
        }

        public static HD61700InstructionStoreConst8ToReg CreateItem(
            uint addr, byte[] data)
        {
            var result = new HD61700InstructionStoreConst8ToReg();
            result.SetAddrAndData(addr, data);
            return result;
        }
    }
}
