/*
 * Decodes store and load forms that address IX or IZ plus an 8-bit constant offset. OpCode picks
 * the kind and the base register, the second byte supplies the main register and the offset
 * direction, and the third byte is the offset itself. Operands are rebuilt from the bytes on each
 * access.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;
using HD61700.Disassembler.MemoryReader;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionStoreRegToReg16OfsConst8 : AHD61700Instruction
    {
        public HD61700InstructionStoreRegToReg16OfsConst8Type InstructionType
        {
            get
            {
                // 0x60 to 0x65 are stores and 0x68 to 0x6d loads, each kind on a pair of opcodes;
                // 0x66, 0x67 and any other value give Unkonwn.
                switch (this.OpCode)
                {
                    case 0x60:
                    case 0x61:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.ST;

                    case 0x62:
                    case 0x63:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.STI;

                    case 0x64:
                    case 0x65:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.STD;

                    case 0x68:
                    case 0x69:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.LD;

                    case 0x6a:
                    case 0x6b:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.LDI;

                    case 0x6c:
                    case 0x6d:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.LDD;

                    default:
                        return HD61700InstructionStoreRegToReg16OfsConst8Type.Unkonwn;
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
                // Even opcodes in the listed set give IX and odd ones IZ, matching the pairs in
                // InstructionType; for example 0x6b is LDI based on IZ.
                switch (this.OpCode)
                {
                    case 0x60:
                    case 0x62:
                    case 0x64:
                    case 0x68:
                    case 0x6a:
                    case 0x6c:
                        return HD61700WordRegisterType.IX;

                    case 0x61:
                    case 0x63:
                    case 0x65:
                    case 0x69:
                    case 0x6b:
                    case 0x6d:
                        return HD61700WordRegisterType.IZ;

                    default:
                        return HD61700WordRegisterType.Unknown;
                }
            }
        }


        public override string ToNimonic
        {
            get
            {
                return this.InstructionType.ToString();
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                // The second byte feeds both this register and, through ToDirection, the offset
                // sign in Operand2.
                return HD61700OperandMainRegister.CreateItem(this.SecondByte.ToMainRegister());
            }
        }
        public override AHD61700Operand Operand2
        {
            get
            {
                // The third byte is passed on unchanged as the offset value.
                return HD61700OperandReg16OffsetByte.CreateItem(this.WordRegisterType, this.SecondByte.ToDirection(), this.ThirdByte);
            }
        }


        /// <summary>
        /// Protected; CreateItem stores the bytes without checking length or opcode, so an
        /// unmatched opcode shows up only as Unkonwn and Unknown from the getters.
        /// </summary>
        protected HD61700InstructionStoreRegToReg16OfsConst8() : base(HD61700InstructionType.StoreRegToReg16OfsConst8)
        {
        }

        public static HD61700InstructionStoreRegToReg16OfsConst8 CreateItem(uint addr, byte[] data)
        {
            var ret = new HD61700InstructionStoreRegToReg16OfsConst8();
            ret.SetAddrAndData(addr, data);
            return ret;
        }
    }
}
