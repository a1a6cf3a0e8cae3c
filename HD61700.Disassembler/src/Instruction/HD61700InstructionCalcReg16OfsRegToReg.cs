/*
 * Decodes arithmetic between a main register and a memory location addressed as IX or IZ offset by
 * a register, for opcodes 0x38–0x3F and their W forms 0xB8–0xBF. The opcode fixes the operation
 * and width (bit 7) in even/odd pairs, and fixes the index register by its lowest bit. The second
 * byte carries the sign in bit 7 and the main register. Its bits 5–6 choose whether the offset is
 * SX, SY or SZ, or a main register named by the third byte. Operand1 and Operand2 build the
 * operands from these fields.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionCalcReg16OfsRegToReg : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700InstructionOfsRegToRegType InstructionType
        {
            get
            {
                // Bit 7 separates the byte and W forms: 0x3D is AD and 0xBD is ADW, and both use
                // IZ because their low bit is set.
                switch (this.OpCode)
                {
                    case 0x38:
                    case 0x39:
                        return HD61700InstructionOfsRegToRegType.ADC;
                    case 0x3A:
                    case 0x3B:
                        return HD61700InstructionOfsRegToRegType.SBC;
                    case 0x3C:
                    case 0x3D:
                        return HD61700InstructionOfsRegToRegType.AD;
                    case 0x3E:
                    case 0x3F:
                        return HD61700InstructionOfsRegToRegType.SB;
                    case 0xB8:
                    case 0xB9:
                        return HD61700InstructionOfsRegToRegType.ADCW;
                    case 0xBA:
                    case 0xBB:
                        return HD61700InstructionOfsRegToRegType.SBCW;
                    case 0xBC:
                    case 0xBD:
                        return HD61700InstructionOfsRegToRegType.ADW;
                    case 0xBE:
                    case 0xBF:
                        return HD61700InstructionOfsRegToRegType.SBW;
                }
                return HD61700InstructionOfsRegToRegType.Unknown;
            }
        }

        public HD61700WordRegisterType WordRegisterType
        {
            get
            {
                switch (this.OpCode)
                {
                    case 0x38:
                    case 0x3A:
                    case 0x3C:
                    case 0x3E:
                    case 0xB8:
                    case 0xBA:
                    case 0xBC:
                    case 0xBE:
                        return HD61700WordRegisterType.IX;
                    case 0x39:
                    case 0x3B:
                    case 0x3D:
                    case 0x3F:
                    case 0xB9:
                    case 0xBB:
                    case 0xBD:
                    case 0xBF:
                        return HD61700WordRegisterType.IZ;
                }
                return HD61700WordRegisterType.Unknown;
            }
        }

        public HD61700OffsetDirection Direction
        {
            get
            {
                // Example: second byte 0xE3 has bit 7 set and gives Minus; second byte 0x23 gives
                // Plus.
                if ((this.SecondByte & 0x80) == 0x00)
                {
                    return HD61700OffsetDirection.Plus;
                }
                else
                {
                    return HD61700OffsetDirection.Minus;
                }
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (this.InstructionType)
                {
                    case HD61700InstructionOfsRegToRegType.Unknown:
                        return "???";
                }
                return this.InstructionType.ToString();
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                // When bits 5 and 6 of the second byte are both set, the offset is a main register
                // taken from the third byte; otherwise ToSIR maps the second byte to a specific
                // register. Example: 0xE3 gives the main-register form, and 0x23 (masked 0x20)
                // gives the SIR form. Both operand factories throw ArgumentException when the
                // opcode gives neither IX nor IZ. The SIR factory also throws unless ToSIR yields
                // SX, SY or SZ.
                if ((this.Data[1] & 0x60) == 0x60)
                {
                    return HD61700OperandReg16OffsetMainReg.CreateItem(this.WordRegisterType, this.Direction, HD61700DecodeUtils.ToMainRegister(this.Data[2]));
                }
                else
                {
                    return HD61700OperandReg16OffsetSIR.CreateItem(this.WordRegisterType, this.Direction, HD61700DecodeUtils.ToSIR(this.Data[1]));
                }
            }
        }
        public override AHD61700Operand Operand2
        {
            get
            {
                // The main register comes from the second byte in both offset forms.
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(this.Data[1]));
            }
        }

        protected HD61700InstructionCalcReg16OfsRegToReg()
            : base(HD61700InstructionType.CalcReg16OfsRegToReg)
        {
        }

        public static HD61700InstructionCalcReg16OfsRegToReg CreateItem(uint addr, byte[] data)
        {
            var q = new HD61700InstructionCalcReg16OfsRegToReg();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
