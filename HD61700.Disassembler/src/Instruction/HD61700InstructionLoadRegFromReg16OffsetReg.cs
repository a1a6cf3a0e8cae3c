/*
 * Decodes loads into a main register from an operand built from IX or IZ, a direction and an
 * offset register. The first byte sets three things: the mnemonic through STType, the base
 * register through WordRegisterType, and multibyte mode through its top three bits. The second
 * byte carries the destination register and the offset sign in bit 7. Its bits 5 and 6 decide
 * whether the offset is a main register from the third byte or a SIR decoded from the second byte.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『LD』、『LDI』、『LDD』、『LDW』、『LDIW』、『LDDW』、『LDM』、『LDIM』、『LDDM』命令のクラスです。
    /// </summary>
    public class HD61700InstructionLoadRegFromReg16OffsetReg : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public HD61700InstructionLoadType STType
        {
            get
            {
                // Opcodes come in even/odd pairs. Each pair shares a mnemonic here, and
                // WordRegisterType gives IX for the even code and IZ for the odd one; for example
                // 0xAB is LDIW with IZ.
                switch (Data[0])
                {
                    case 0x28:
                    case 0x29:
                        return HD61700InstructionLoadType.LD;
                    case 0x2A:
                    case 0x2B:
                        return HD61700InstructionLoadType.LDI;
                    case 0x2C:
                    case 0x2D:
                        return HD61700InstructionLoadType.LDD;
                    case 0xA8:
                    case 0xA9:
                        return HD61700InstructionLoadType.LDW;
                    case 0xAA:
                    case 0xAB:
                        return HD61700InstructionLoadType.LDIW;
                    case 0xAC:
                    case 0xAD:
                        return HD61700InstructionLoadType.LDDW;
                    case 0xE8:
                    case 0xE9:
                        return HD61700InstructionLoadType.LDM;
                    case 0xEA:
                    case 0xEB:
                        return HD61700InstructionLoadType.LDIM;
                    case 0xEC:
                    case 0xED:
                        return HD61700InstructionLoadType.LDDM;
                    default:
                        break;
                }

                return HD61700InstructionLoadType.Unknown;
            }
        }

        public HD61700OffsetDirection Direction
        {
            get
            {
                // Bit 7 of the second byte is the sign: clear means Plus and set means Minus, so
                // 0x85 gives Minus.
                if((Data[1] & 0x80) == 0)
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
                return STType.ToString();
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // The destination register shares the second byte with the sign bit and the
                // offset-kind bits.
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(Data[1]));
            }
        }

        public HD61700WordRegisterType WordRegisterType
        {
            get
            {
                switch (Data[0])
                {
                    case 0x28:
                    case 0x2A:
                    case 0x2C:
                    case 0xA8:
                    case 0xAA:
                    case 0xAC:
                    case 0xE8:
                    case 0xEA:
                    case 0xEC:
                        return HD61700WordRegisterType.IX;
                    case 0x29:
                    case 0x2B:
                    case 0x2D:
                    case 0xA9:
                    case 0xAB:
                    case 0xAD:
                    case 0xE9:
                    case 0xEB:
                    case 0xED:
                        return HD61700WordRegisterType.IZ;
                }

                return HD61700WordRegisterType.Unknown;
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // When bits 5 and 6 are both set, the offset is a main register taken from the
                // third byte, so the instruction then needs at least three bytes. Any other
                // combination decodes a SIR from the second byte. For example, 0x65 & 0x60 is
                // 0x60, a register offset, while 0x25 & 0x60 is 0x20, a SIR.
                if((Data[1] & 0x60) == 0x60)
                {
                    return HD61700OperandReg16OffsetMainReg.CreateItem(WordRegisterType, Direction, HD61700DecodeUtils.ToMainRegister(Data[2]));
                }
                else
                {
                    return HD61700OperandReg16OffsetSIR.CreateItem(WordRegisterType, Direction, HD61700DecodeUtils.ToSIR(Data[1]));
                }
            }
        }

        public override bool IsMultibyte
        {
            get
            {
                // True for first bytes 0xE0 and above, which covers the LDM, LDIM and LDDM opcodes
                // 0xE8 to 0xED.
                return (Data[0]& 0xE0) == 0xE0;
            }
        }

        public override int MultibyteSize
        {
            get
            {
                // The byte count comes from the last byte, whichever offset form the instruction
                // uses.
                return HD61700DecodeUtils.ToMultibyteSize(LastByte);
            }
        }

        protected HD61700InstructionLoadRegFromReg16OffsetReg() : base(HD61700InstructionType.LoadReg16OffsetReg)
        {

        }

        public static HD61700InstructionLoadRegFromReg16OffsetReg CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionLoadRegFromReg16OffsetReg();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
