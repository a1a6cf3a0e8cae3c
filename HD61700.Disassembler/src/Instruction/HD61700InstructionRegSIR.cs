/*
 * Decodes one HD61700 instruction that pairs a main register with an SIR operand. It turns a raw
 * byte array into a mnemonic and two operands for opcodes 0x00–0x0f, 0x80–0x8f and 0xc0–0xcf.
 * CreateItem builds the object and hands the address and bytes to SetAddrAndData. Every property
 * is then computed on each read from OpCode and Data, and nothing is cached here. In the second
 * byte, bit 7 sets WithJR and the low five bits are the register number. The top two opcode bits
 * mark the multibyte form.
 */
using System;
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionRegSIR : AHD61700Instruction
    {
        /// <summary>
        /// Maps the opcode to an enum value in three parallel groups. The low nibble selects the
        /// operation and the high bits select the size: 0x08 is AD, 0x88 is ADW and 0xc8 is ADBM.
        /// Any opcode outside these groups yields Unknown.
        /// </summary>
        public HD61700InstructionRegSIRType InstructionType
        {
            get
            {
                switch (OpCode)
                {
                    case 0x00:
                        return HD61700InstructionRegSIRType.ADC;
                    case 0x01:
                        return HD61700InstructionRegSIRType.SBC;
                    case 0x02:
                        return HD61700InstructionRegSIRType.LD;
                    case 0x03:
                        return HD61700InstructionRegSIRType.LDC;
                    case 0x04:
                        return HD61700InstructionRegSIRType.ANC;
                    case 0x05:
                        return HD61700InstructionRegSIRType.NAC;
                    case 0x06:
                        return HD61700InstructionRegSIRType.ORC;
                    case 0x07:
                        return HD61700InstructionRegSIRType.XRC;
                    case 0x08:
                        return HD61700InstructionRegSIRType.AD;
                    case 0x09:
                        return HD61700InstructionRegSIRType.SB;
                    case 0x0a:
                        return HD61700InstructionRegSIRType.ADB;
                    case 0x0b:
                        return HD61700InstructionRegSIRType.SBB;
                    case 0x0c:
                        return HD61700InstructionRegSIRType.AN;
                    case 0x0d:
                        return HD61700InstructionRegSIRType.NA;
                    case 0x0e:
                        return HD61700InstructionRegSIRType.OR;
                    case 0x0f:
                        return HD61700InstructionRegSIRType.XR;
                    // WORD-size instruction type.
                    case 0x80:
                        return HD61700InstructionRegSIRType.ADCW;
                    case 0x81:
                        return HD61700InstructionRegSIRType.SBCW;
                    case 0x82:
                        return HD61700InstructionRegSIRType.LDW;
                    case 0x83:
                        return HD61700InstructionRegSIRType.LDCW;
                    case 0x84:
                        return HD61700InstructionRegSIRType.ANCW;
                    case 0x85:
                        return HD61700InstructionRegSIRType.NACW;
                    case 0x86:
                        return HD61700InstructionRegSIRType.ORCW;
                    case 0x87:
                        return HD61700InstructionRegSIRType.XRCW;
                    case 0x88:
                        return HD61700InstructionRegSIRType.ADW;
                    case 0x89:
                        return HD61700InstructionRegSIRType.SBW;
                    case 0x8a:
                        return HD61700InstructionRegSIRType.ADBW;
                    case 0x8b:
                        return HD61700InstructionRegSIRType.SBBW;
                    case 0x8c:
                        return HD61700InstructionRegSIRType.ANW;
                    case 0x8d:
                        return HD61700InstructionRegSIRType.NAW;
                    case 0x8e:
                        return HD61700InstructionRegSIRType.ORW;
                    case 0x8f:
                        return HD61700InstructionRegSIRType.XRW;
                    // M-multibyte size instruction type.
                    case 0xc0:
                        return HD61700InstructionRegSIRType.ADBCM;
                    case 0xc1:
                        return HD61700InstructionRegSIRType.SBBCM;
                    case 0xc2:
                        return HD61700InstructionRegSIRType.LDM;
                    case 0xc3:
                        return HD61700InstructionRegSIRType.LDCM;
                    case 0xc4:
                        return HD61700InstructionRegSIRType.ANCM;
                    case 0xc5:
                        return HD61700InstructionRegSIRType.NACM;
                    case 0xc6:
                        return HD61700InstructionRegSIRType.ORCM;
                    case 0xc7:
                        return HD61700InstructionRegSIRType.XRCM;
                    case 0xc8:
                        return HD61700InstructionRegSIRType.ADBM;
                    case 0xc9:
                        return HD61700InstructionRegSIRType.SBBM;
                    case 0xcc:
                        return HD61700InstructionRegSIRType.ANM;
                    case 0xcd:
                        return HD61700InstructionRegSIRType.NAM;
                    case 0xce:
                        return HD61700InstructionRegSIRType.ORM;
                    case 0xcf:
                        return HD61700InstructionRegSIRType.XRM;
                    default:
                        return HD61700InstructionRegSIRType.Unknown;
                }
            }
        }

        public override string ToNimonic
        {
            get
            {
                // Every value except Unknown prints as its enum member name, so the mnemonic is
                // exactly the identifier in HD61700InstructionRegSIRType. For example, opcode 0x89
                // prints "SBW".
                switch (InstructionType)
                {
                    case HD61700InstructionRegSIRType.Unknown:
                        return "???";
                    default:
                        return InstructionType.ToString();
                }
            }
        }


        /// <summary>
        /// Always two operands, and both come from the second byte. Operand1 takes its low five
        /// bits as the register, and Operand2 passes the whole byte to ToSIR.
        /// </summary>
        public override HD61700OperandNumsType OperandNumType => HD61700OperandNumsType.Two;

        // Either second-byte or third-byte:
        public override bool WithJR
            => (Data[1] & 0x80) != 0;

        /// <summary>
        /// Throws InvalidOperationException unless bit 7 of the second byte is set. The distance
        /// comes from the final byte of Data, whatever the instruction length, so a three-byte item
        /// uses Data[2]. WithJR looks only at Data[1], not at the opcode, so multibyte opcodes can
        /// report a jump too.
        /// </summary>
        public override int JRDistance
        {
            get
            {
                if (!WithJR) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToJRDistance(Data[Data.Length - 1]);
            }
        }

        /// <summary>
        /// Masks the top two opcode bits. 0xc8 &amp; 0xc0 = 0xc0, so 0xc8 is multibyte, while 0x88
        /// &amp; 0xc0 = 0x80 is not. Every opcode from 0xc0 to 0xff counts here, including ones
        /// InstructionType reports as Unknown.
        /// </summary>
        public override bool IsMultibyte
            => (OpCode & 0xc0) == 0xc0;

        // Isn't last data omitted?
        // ref) apps-j01:p4-8
        public override int MultibyteSize
            => HD61700DecodeUtils.ToMultibyteSize(Data[2]);

        // the 1st-parameter is always Main Register.

        public override AHD61700Operand Operand1
            => HD61700OperandMainRegister.CreateItem(Data[1] & 0x1f);

        // SIR, or (SIR), (DXr), (DYr) ← R(5bit constant)
        // ref) apps-j01:p4-8
        public override AHD61700Operand Operand2
            => HD61700OperandSIR.CreateItem(HD61700DecodeUtils.ToSIR(Data[1]));

        // ref) apps-j01:p4-8
        // What's PC+6,10 addressing mode?
        public HD61700InstructionRegSIR() : base(HD61700InstructionType.RegSIR)
        {
        }

        /// <summary>
        /// The constructor stores nothing but the instruction kind. All properties index Data, so
        /// they rely on SetAddrAndData having run first, as it does here before the object is
        /// returned.
        /// </summary>
        public static HD61700InstructionRegSIR CreateItem(uint curAddr, byte[] data)
        {
            var result = new HD61700InstructionRegSIR();
            result.SetAddrAndData(curAddr, data);
            return result;
        }
    }
}
