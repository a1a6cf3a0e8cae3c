/*
 * Decodes stores to an IX or IZ base plus a register offset. The first byte picks the store kind,
 * width group and base register; the second byte gives the source register, the offset sign and
 * whether the offset is a SIR from that byte or a main register in the third byte. Every getter
 * decodes Data afresh on each access.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;
using HD61700.Disassembler.MemoryReader;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionStoreRegToReg16OffsetReg : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        /// <summary>
        /// Each width group (0x20 byte, 0xa0 W, 0xe0 M) spends two opcodes per kind: x0/x1 ST,
        /// x2/x3 STI, x4/x5 STD. Any other first byte gives Unknown.
        /// </summary>
        public HD61700InstructionStoreType STType
        {
            get
            {
                switch(this.Data[0])
                {
                    case 0x20:
                    case 0x21:
                        return HD61700InstructionStoreType.ST;

                    case 0x22:
                    case 0x23:
                        return HD61700InstructionStoreType.STI;

                    case 0x24:
                    case 0x25:
                        return HD61700InstructionStoreType.STD;

                    case 0xa0:
                    case 0xa1:
                        return HD61700InstructionStoreType.STW;

                    case 0xa2:
                    case 0xa3:
                        return HD61700InstructionStoreType.STIW;

                    case 0xa4:
                    case 0xa5:
                        return HD61700InstructionStoreType.STDW;

                    case 0xe0:
                    case 0xe1:
                        return HD61700InstructionStoreType.STM;

                    case 0xe2:
                    case 0xe3:
                        return HD61700InstructionStoreType.STIM;

                    case 0xe4:
                    case 0xe5:
                        return HD61700InstructionStoreType.STDM;

                    default:
                        return HD61700InstructionStoreType.Unknown;
                }
            }
        }

        public HD61700OffsetDirection Direction
        {
            get
            {
                // Bit 7 of the second byte sets the sign: 0x05 gives Plus, 0x85 gives Minus.
                if((this.Data[1] & 0x80) == 0)
                {
                    return HD61700OffsetDirection.Plus;
                }
                return HD61700OffsetDirection.Minus;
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
                // This second byte is shared with Direction and with the offset-kind test in
                // Operand2.
                return HD61700OperandMainRegister.CreateItem(this.Data[1].ToMainRegister());
            }
        }

        public HD61700WordRegisterType ToReg16
        {
            get
            {
                // Even opcodes of the listed eighteen give IX and odd ones IZ; any other byte
                // gives Unknown.
                switch(Data[0])
                {
                    case 0x20:
                    case 0x22:
                    case 0x24:
                    case 0xa0:
                    case 0xa2:
                    case 0xa4:
                    case 0xe0:
                    case 0xe2:
                    case 0xe4:
                        return HD61700WordRegisterType.IX;

                    case 0x21:
                    case 0x23:
                    case 0x25:
                    case 0xa1:
                    case 0xa3:
                    case 0xa5:
                    case 0xe1:
                    case 0xe3:
                    case 0xe5:
                        return HD61700WordRegisterType.IZ;

                    default:
                        return HD61700WordRegisterType.Unknown;
                }
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // Bits 5 and 6 both set in the second byte mean a main-register offset read from
                // the third byte, so Data then needs three bytes; any other pattern reads a SIR
                // from the second byte. Example: 0x60 or 0xe0 takes the register path, 0x20 the
                // SIR path.
                if((this.Data[1] & 0x60) == 0x60)
                {
                    return HD61700OperandReg16OffsetMainReg.CreateItem(this.ToReg16, this.Direction, this.Data[2].ToMainRegister());
                }
                return HD61700OperandReg16OffsetSIR.CreateItem(this.ToReg16, this.Direction, this.Data[1].ToSIR());
            }
        }

        public override bool IsMultibyte
        {
            get
            {
                // True only for 0xe0 to 0xe5; for example 0xa0 & 0xe0 is 0xa0, so the W forms are
                // not multibyte.
                return (this.Data[0] & 0xe0) == 0xe0;
            }
        }
        public override int MultibyteSize
        {
            get
            {
                return this.LastByte.ToMultibyteSize();
            }
        }

        /// <summary>
        /// Protected; CreateItem stores the bytes as given, so an unmatched first byte shows up
        /// only as Unknown from STType and ToReg16.
        /// </summary>
        protected HD61700InstructionStoreRegToReg16OffsetReg() : base(HD61700InstructionType.StoreReg16OffsetReg)
        {
        }

        public static HD61700InstructionStoreRegToReg16OffsetReg CreateItem(uint addr, byte[] data)
        {
            var ret = new HD61700InstructionStoreRegToReg16OffsetReg();
            ret.SetAddrAndData(addr, data);
            return ret;
        }
    }
}
