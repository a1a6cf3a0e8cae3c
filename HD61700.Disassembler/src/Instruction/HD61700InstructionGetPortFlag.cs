/*
 * Decodes the port and flag read instructions. The opcode chooses between the plain and the
 * W-suffixed mnemonic, and bits 5 and 6 of the second byte choose port or flag. InstructionType
 * and ToNimonic apply the same 0x60 mask, so they agree, and a masked value other than 0x00 or
 * 0x40 yields Unknown or "???". A JR suffix is only looked for on opcodes below 0xD0, and the
 * single operand is a main register taken from the second byte.
 */
using HD61700.Disassembler.Operand;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『GPO』、『GFL』、『GPOW』、『GFLW』命令のクラスです。
    /// </summary>
    public class HD61700InstructionGetPortFlag : AHD61700Instruction
    {
        /// <summary>
        /// 命令のタイプ情報を返します。
        /// </summary>
        public HD61700PortGetFlagType InstructionType
        {
            get
            {
                // Only bits 5 and 6 count. A second byte of 0x45 masks to 0x40 and gives GFL,
                // while 0x25 masks to 0x20 and falls through to Unknown.
                switch (SecondByte & 0x60)
                {
                    case 0x00:
                        return HD61700PortGetFlagType.GPO;
                    case 0x40:
                        return HD61700PortGetFlagType.GFL;
                    default:
                        break;
                }

                return HD61700PortGetFlagType.Unknown;
            }
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.One;
            }
        }

        public override bool WithJR
        {
            get
            {
                // Opcodes from 0xD0 upward never report a JR suffix, whatever the second byte
                // holds, so JRDistance throws for them.
                if (OpCode >= 0xD0)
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

        public override string ToNimonic
        {
            get
            {
                // An opcode other than 0x1C or 0x9C prints "???" even when the second byte holds a
                // valid port or flag selector.
                switch (OpCode)
                {
                    case 0x1C:
                        switch (SecondByte & 0x60)
                        {
                            case 0x00:
                                return "GPO";
                            case 0x40:
                                return "GFL";
                            default:
                                return "???";
                        }
                    case 0x9C:
                        switch (SecondByte & 0x60)
                        {
                            case 0x00:
                                return "GPOW";
                            case 0x40:
                                return "GFLW";
                            default:
                                return "???";
                        }
                }

                return "???";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(SecondByte));
            }
        }

        protected HD61700InstructionGetPortFlag() : base(HD61700InstructionType.PortFlagConvert)
        {

        }

        public static HD61700InstructionGetPortFlag CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionGetPortFlag();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
