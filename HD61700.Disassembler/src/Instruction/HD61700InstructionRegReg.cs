/*
 * Decodes the register-to-register arithmetic, logic and load instructions. The opcode fixes the
 * operation, and the next two bytes name the two main registers. Opcodes fall into three blocks:
 * 0x00 to 0x0F, 0x80 to 0x8F with W-suffixed names, and 0xC0 to 0xCF with M-suffixed names, where
 * 0xCA and 0xCB map to Unknown. InstructionType performs that lookup, and ToNimonic prints the
 * kind's name, returning "???" only for Unknown. For opcodes from 0xC0 upward, the third byte also
 * supplies the multibyte count.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『ADC』、『SBC』、『LDC』、『ANC』、『NAC』、『ORC』、『XRC』、
    /// 『AD』、『SB』、『ADB』、『SBB』、『AN』、『NA』、『OR』、『XR』、
    /// 『ADCW』、『SBCW』、『LDCW』、『ANCW』、『NACW』、『ORCW』、『XRCW』、
    /// 『ADW』、『SBW』、『ADBW』、『SBBW』、『ANW』、『NAW』、『ORW』、『XRW』、
    /// 『ADBCM』、『SBBCM』、『LDM』、『LDCM』、『ANCM』、『NACM』、『ORCM』、『XRCM』、
    /// 『ADBM』、『SBBM』、『ANM』、『NAM』、『ORM』、『XRM』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionRegReg : AHD61700Instruction
    {
        /// <summary>
        /// Maps the opcode alone to an operation kind. The register bytes play no part, so two
        /// instructions with the same opcode always share a kind.
        /// </summary>
        public HD61700InstructionRegRegType InstructionType
        {
            get
            {
                // The low nibble picks the operation family in every block; for example 0x04, 0x84
                // and 0xC4 give ANC, ANCW and ANCM.
                switch (OpCode)
                {
                    case 0x00:
                        return HD61700InstructionRegRegType.ADC;
                    case 0x01:
                        return HD61700InstructionRegRegType.SBC;
                    case 0x02:
                        return HD61700InstructionRegRegType.LD;
                    case 0x03:
                        return HD61700InstructionRegRegType.LDC;
                    case 0x04:
                        return HD61700InstructionRegRegType.ANC;
                    case 0x05:
                        return HD61700InstructionRegRegType.NAC;
                    case 0x06:
                        return HD61700InstructionRegRegType.ORC;
                    case 0x07:
                        return HD61700InstructionRegRegType.XRC;
                    case 0x08:
                        return HD61700InstructionRegRegType.AD;
                    case 0x09:
                        return HD61700InstructionRegRegType.SB;
                    case 0x0A:
                        return HD61700InstructionRegRegType.ADB;
                    case 0x0B:
                        return HD61700InstructionRegRegType.SBB;
                    case 0x0C:
                        return HD61700InstructionRegRegType.AN;
                    case 0x0D:
                        return HD61700InstructionRegRegType.NA;
                    case 0x0E:
                        return HD61700InstructionRegRegType.OR;
                    case 0x0F:
                        return HD61700InstructionRegRegType.XR;
                    // The W block mirrors the first block entry for entry, each name gaining a W;
                    // for example 0x8A is ADBW just as 0x0A is ADB.
                    case 0x80:
                        return HD61700InstructionRegRegType.ADCW;
                    case 0x81:
                        return HD61700InstructionRegRegType.SBCW;
                    case 0x82:
                        return HD61700InstructionRegRegType.LDW;
                    case 0x83:
                        return HD61700InstructionRegRegType.LDCW;
                    case 0x84:
                        return HD61700InstructionRegRegType.ANCW;
                    case 0x85:
                        return HD61700InstructionRegRegType.NACW;
                    case 0x86:
                        return HD61700InstructionRegRegType.ORCW;
                    case 0x87:
                        return HD61700InstructionRegRegType.XRCW;
                    case 0x88:
                        return HD61700InstructionRegRegType.ADW;
                    case 0x89:
                        return HD61700InstructionRegRegType.SBW;
                    case 0x8A:
                        return HD61700InstructionRegRegType.ADBW;
                    case 0x8B:
                        return HD61700InstructionRegRegType.SBBW;
                    case 0x8C:
                        return HD61700InstructionRegRegType.ANW;
                    case 0x8D:
                        return HD61700InstructionRegRegType.NAW;
                    case 0x8E:
                        return HD61700InstructionRegRegType.ORW;
                    case 0x8F:
                        return HD61700InstructionRegRegType.XRW;
                    // In the M block, ten codes mirror the first block with an M suffix, and four
                    // use the ADB and SBB families (0xC0, 0xC1, 0xC8, 0xC9). 0xCA and 0xCB have no
                    // entry.
                    case 0xC0:
                        return HD61700InstructionRegRegType.ADBCM;
                    case 0xC1:
                        return HD61700InstructionRegRegType.SBBCM;
                    case 0xC2:
                        return HD61700InstructionRegRegType.LDM;
                    case 0xC3:
                        return HD61700InstructionRegRegType.LDCM;
                    case 0xC4:
                        return HD61700InstructionRegRegType.ANCM;
                    case 0xC5:
                        return HD61700InstructionRegRegType.NACM;
                    case 0xC6:
                        return HD61700InstructionRegRegType.ORCM;
                    case 0xC7:
                        return HD61700InstructionRegRegType.XRCM;
                    case 0xC8:
                        return HD61700InstructionRegRegType.ADBM;
                    case 0xC9:
                        return HD61700InstructionRegRegType.SBBM;
                    case 0xCC:
                        return HD61700InstructionRegRegType.ANM;
                    case 0xCD:
                        return HD61700InstructionRegRegType.NAM;
                    case 0xCE:
                        return HD61700InstructionRegRegType.ORM;
                    case 0xCF:
                        return HD61700InstructionRegRegType.XRM;
                    // These two codes are listed only so they fall through to Unknown along with
                    // every unlisted opcode, so ToNimonic prints "???" for them.
                    case 0xCA:
                    case 0xCB:
                    default:
                        break;
                }

                return HD61700InstructionRegRegType.Unknown;
            }
        }

        public override bool WithJR
        {
            get
            {
                // Bit 7 of the second byte flags the JR suffix and is read directly rather than
                // through IsWithJR; for example 0x83 has JR and 0x03 does not.
                return (Data[1] & 0x80) != 0;
            }
        }

        public override string ToNimonic
        {
            get
            {
                // Every kind InstructionType can return is listed here, so only Unknown reaches
                // the "???" fallback. A new kind added to the switch above must also be listed
                // here, or it prints "???".
                switch (InstructionType)
                {
                    case HD61700InstructionRegRegType.ADC:
                    case HD61700InstructionRegRegType.SBC:
                    case HD61700InstructionRegRegType.LD:
                    case HD61700InstructionRegRegType.LDC:
                    case HD61700InstructionRegRegType.ANC:
                    case HD61700InstructionRegRegType.NAC:
                    case HD61700InstructionRegRegType.ORC:
                    case HD61700InstructionRegRegType.XRC:
                    case HD61700InstructionRegRegType.ADCW:
                    case HD61700InstructionRegRegType.SBCW:
                    case HD61700InstructionRegRegType.LDCW:
                    case HD61700InstructionRegRegType.ANCW:
                    case HD61700InstructionRegRegType.NACW:
                    case HD61700InstructionRegRegType.ORCW:
                    case HD61700InstructionRegRegType.XRCW:
                    case HD61700InstructionRegRegType.ADBCM:
                    case HD61700InstructionRegRegType.SBBCM:
                    case HD61700InstructionRegRegType.LDCM:
                    case HD61700InstructionRegRegType.ANCM:
                    case HD61700InstructionRegRegType.NACM:
                    case HD61700InstructionRegRegType.ORCM:
                    case HD61700InstructionRegRegType.XRCM:
                    case HD61700InstructionRegRegType.ANM:
                    case HD61700InstructionRegRegType.NAM:
                    case HD61700InstructionRegRegType.ORM:
                    case HD61700InstructionRegRegType.XRM:
                    case HD61700InstructionRegRegType.AD:
                    case HD61700InstructionRegRegType.SB:
                    case HD61700InstructionRegRegType.ADB:
                    case HD61700InstructionRegRegType.SBB:
                    case HD61700InstructionRegRegType.AN:
                    case HD61700InstructionRegRegType.NA:
                    case HD61700InstructionRegRegType.OR:
                    case HD61700InstructionRegRegType.XR:
                    case HD61700InstructionRegRegType.LDW:
                    case HD61700InstructionRegRegType.ADW:
                    case HD61700InstructionRegRegType.SBW:
                    case HD61700InstructionRegRegType.ADBW:
                    case HD61700InstructionRegRegType.SBBW:
                    case HD61700InstructionRegRegType.ANW:
                    case HD61700InstructionRegRegType.NAW:
                    case HD61700InstructionRegRegType.ORW:
                    case HD61700InstructionRegRegType.XRW:
                    case HD61700InstructionRegRegType.ADBM:
                    case HD61700InstructionRegRegType.SBBM:
                    case HD61700InstructionRegRegType.LDM:
                        // Enum names double as the mnemonic text, so renaming an enum member
                        // changes the printed output.
                        return InstructionType.ToString();
                    default:
                        break;
                }

                // Reached only for Unknown, meaning 0xCA, 0xCB or an opcode outside the three
                // blocks.
                return "???";
            }
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public override int JRDistance
        {
            get
            {
                // Throws when bit 7 of the second byte is clear; otherwise the offset comes from
                // the last byte.
                if (!WithJR)
                    throw new InvalidOperationException();

                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        /// <summary>
        /// アセンブラ命令がマルチバイトかどうかを取得します。
        /// </summary>
        public override bool IsMultibyte
        {
            get
            {
                // True for any opcode from 0xC0 upward, which includes the whole M block and also
                // 0xCA and 0xCB.
                return (OpCode & 0xC0) == 0xC0;
            }
        }

        /// <summary>
        /// アセンブラ命令のマルチバイトのバイト数を取得します。
        /// </summary>
        public override int MultibyteSize
        {
            get
            {
                // Unlike the other multibyte instructions in this namespace, the count here comes
                // from the third byte rather than the last. This is the same byte whose low five
                // bits Operand2 decodes.
                return HD61700DecodeUtils.ToMultibyteSize(Data[2]);
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // The destination register is the low five bits of the second byte, whose bit 7 is
                // the JR flag; for example 0x83 gives register 3 with JR.
                return HD61700OperandMainRegister.CreateItem(Data[1] & 0x1F);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // The upper three bits of the third byte are dropped here; for example 0x45 gives
                // register 5.
                return HD61700OperandMainRegister.CreateItem(Data[2] & 0x1F);
            }
        }

        public HD61700InstructionRegReg() : base(HD61700InstructionType.RegReg)
        {

        }

        /// <summary>
        /// Stores the address and bytes as given, with no length check; Operand2 and MultibyteSize
        /// then require at least three bytes.
        /// </summary>
        public static HD61700InstructionRegReg CreateItem(uint curAddr, byte[] data)
        {
            var newItem = new HD61700InstructionRegReg();
            newItem.SetAddrAndData(curAddr, data);
            return newItem;
        }
    }
}
