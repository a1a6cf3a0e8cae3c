/*
 * Decodes the LDL, LDLW and LDLM instructions from an opcode and a second byte that names the main
 * register. InstructionType maps the opcode to a kind, and ToNimonic prints that kind's name.
 * Opcode 0xD3 is the multibyte form. It never reports a JR suffix, and its byte count is read from
 * the last byte. CreateItem checks the length before it stores the bytes.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『LDL』、『LDLW』、『LDLM』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionLoadLCD : AHD61700Instruction
    {
        /// <summary>
        /// 命令のタイプ情報を返します。
        /// </summary>
        public HD61700InstructionLoadLCDType InstructionType
        {
            get
            {
                switch (OpCode)
                {
                    // Both 0x13 and 0x53 decode to LDL; only 0x53 gets the ignore-JR check in
                    // CreateItem.
                    case 0x13:
                    case 0x53:
                        return HD61700InstructionLoadLCDType.LDL;
                    case 0x93:
                        return HD61700InstructionLoadLCDType.LDLW;
                    case 0xD3:
                        return HD61700InstructionLoadLCDType.LDLM;
                }

                return HD61700InstructionLoadLCDType.Unknown;
            }
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.One;
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (InstructionType)
                {
                    case HD61700InstructionLoadLCDType.LDL:
                    case HD61700InstructionLoadLCDType.LDLW:
                    case HD61700InstructionLoadLCDType.LDLM:
                        // The enum names match the mnemonics, so ToString gives the printed text
                        // directly.
                        return InstructionType.ToString();
                    default:
                        break;
                }

                return "???";
            }
        }

        public override bool WithJR
        {
            get
            {
                // From 0xD0 upward the JR check is skipped, so 0xD3 never reports a JR suffix and
                // JRDistance throws for it.
                if(OpCode >= 0xD0)
                {
                    return false;
                }

                return HD61700DecodeUtils.IsWithJR(SecondByte);
            }
        }

        public override int JRDistance
        {
            get
            {
                if (!WithJR)
                    throw new InvalidOperationException();

                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override bool IsMultibyte
        {
            get
            {
                return OpCode == 0xD3;
            }
        }

        public override int MultibyteSize
        {
            get
            {
                // This getter does not test IsMultibyte itself; it decodes whatever the last byte
                // holds.
                return HD61700DecodeUtils.ToMultibyteSize(LastByte);
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(SecondByte));
            }
        }


        protected HD61700InstructionLoadLCD() : base(HD61700InstructionType.LoadLCD)
        {

        }

        public static HD61700InstructionLoadLCD CreateItem(uint addr, byte[] data)
        {
            // Requires at least two bytes up front, so the second byte that Operand1 and the JR
            // check decode is present.
            HD61700DecodeUtils.CheckMinLength(data, 2);

            if(data[0] == 0x53)
            {
                HD61700DecodeUtils.CheckIgnoreJR(data);
            }

            var newItem = new HD61700InstructionLoadLCD();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
