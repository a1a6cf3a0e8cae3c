/*
 * Decodes arithmetic between a main register and a memory location addressed as IX or IZ plus or
 * minus a constant byte (ADC, SBC, AD, SB), for opcodes 0x78–0x7F. The opcode alone fixes the
 * operation, in consecutive pairs, and the index register, by its lowest bit. The second byte
 * supplies the offset direction and the main register, and the third byte supplies the constant
 * offset. Operand1 is the memory reference and Operand2 is the register.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionCalcReg16OfsConstToReg : AHD61700Instruction
    {
        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700InstructionCalcReg16OfsConstToRegType InstuctionType
        {
            get
            {
                // Each operation takes an even/odd opcode pair, and the low bit chooses the index
                // register, so 0x7C and 0x7D are both AD, on IX and on IZ.
                switch (this.OpCode)
                {
                    case 0x78:
                    case 0x79:
                        return HD61700InstructionCalcReg16OfsConstToRegType.ADC;
                    case 0x7A:
                    case 0x7B:
                        return HD61700InstructionCalcReg16OfsConstToRegType.SBC;
                    case 0x7C:
                    case 0x7D:
                        return HD61700InstructionCalcReg16OfsConstToRegType.AD;
                    case 0x7E:
                    case 0x7F:
                        return HD61700InstructionCalcReg16OfsConstToRegType.SB;
                    default:
                        return HD61700InstructionCalcReg16OfsConstToRegType.Unknown;
                }
            }
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public HD61700WordRegisterType WordRegisterType
        {
            get
            {
                switch (this.OpCode)
                {
                    case 0x78:
                    case 0x7A:
                    case 0x7C:
                    case 0x7E:
                        return HD61700WordRegisterType.IX;
                    case 0x79:
                    case 0x7B:
                    case 0x7D:
                    case 0x7F:
                        return HD61700WordRegisterType.IZ;
                }
                // Opcodes outside 0x78–0x7F give Unknown here, just as they do in InstuctionType.
                return HD61700WordRegisterType.Unknown;
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (this.InstuctionType)
                {
                    case HD61700InstructionCalcReg16OfsConstToRegType.Unknown:
                        return "???";
                }
                return this.InstuctionType.ToString();
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                // The direction comes from the second byte, and ThirdByte is passed unchanged as
                // the constant offset.
                return HD61700OperandReg16OffsetByte.CreateItem(this.WordRegisterType, HD61700DecodeUtils.ToDirection(this.SecondByte), this.ThirdByte);
            }
        }
        public override AHD61700Operand Operand2
        {
            get
            {
                // The same second byte that gave the direction also yields the main register.
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(this.SecondByte));
            }
        }

        protected HD61700InstructionCalcReg16OfsConstToReg()
            : base(HD61700InstructionType.CalcReg16OfsConstToReg)
        {
        }

        public static HD61700InstructionCalcReg16OfsConstToReg CreateItem(uint addr, byte[] data)
        {
            var q = new HD61700InstructionCalcReg16OfsConstToReg();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
