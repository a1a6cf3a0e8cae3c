/*
 * Presents raw bytes as a DB pseudo-instruction with one operand. CreateItem stores the address
 * and bytes, and Operand1 wraps the whole Data array in a single data-array operand, built anew on
 * each access.
 */
using HD61700.Disassembler.MemoryReader;
using HD61700.Disassembler.Operand;
namespace HD61700.Disassembler.Instruction
{
    public class HD61700OtherData : AHD61700Instruction
    {
        public HD61700OtherData() : base(HD61700InstructionType.Data)
        {

        }
        public static HD61700OtherData CreateItem(uint addr, byte[] data)
        {
            var ret = new HD61700OtherData();
            ret.SetAddrAndData(addr, data);

            return ret;
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                // One operand, matching the Operand1 override; Operand2 is not overridden here.
                return HD61700OperandNumsType.One;
            }
        }

        public override string ToNimonic
        {
            get
            {
                return "DB";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandDataArray.CreateItem(this.Data);
            }
        }
    }
}
