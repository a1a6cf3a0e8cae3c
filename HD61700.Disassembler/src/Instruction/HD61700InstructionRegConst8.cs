/*
 * Decodes one register-and-8-bit-constant instruction from raw bytes. CreateItem builds the object
 * and stores its address and bytes, and every property then works out its answer from those bytes
 * each time it is read. The opcode picks the instruction type, and the type's enum name becomes
 * the mnemonic. The second byte gives both the main register and the jump flag, the third byte
 * gives the constant, and the last byte gives the jump distance.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// Register and 8-bit constant instructions. 0x40 to 0x4F are single-byte forms, and 0xCA and
    /// 0xCB are multibyte.
    /// </summary>
    public class HD61700InstructionRegConst8 : AHD61700Instruction
    {
        /// <summary>
        /// 命令のタイプ情報を返します。
        /// </summary>
        public HD61700InstructionRegConst8Type InstructionType
        {
            get
            {
                // Each opcode in 0x40 to 0x4F and 0xCA or 0xCB maps to exactly one type. Nothing
                // is cached, so the switch runs again on every read.
                switch (OpCode)
                {
                    case 0x40:
                        return HD61700InstructionRegConst8Type.ADC;
                    case 0x41:
                        return HD61700InstructionRegConst8Type.SBC;
                    case 0x42:
                        return HD61700InstructionRegConst8Type.LD;
                    case 0x43:
                        return HD61700InstructionRegConst8Type.LDC;
                    case 0x44:
                        return HD61700InstructionRegConst8Type.ANC;
                    case 0x45:
                        return HD61700InstructionRegConst8Type.NAC;
                    case 0x46:
                        return HD61700InstructionRegConst8Type.ORC;
                    case 0x47:
                        return HD61700InstructionRegConst8Type.XRC;
                    case 0x48:
                        return HD61700InstructionRegConst8Type.AD;
                    case 0x49:
                        return HD61700InstructionRegConst8Type.SB;
                    case 0x4A:
                        return HD61700InstructionRegConst8Type.ADB;
                    case 0x4B:
                        return HD61700InstructionRegConst8Type.SBB;
                    case 0x4C:
                        return HD61700InstructionRegConst8Type.AN;
                    case 0x4D:
                        return HD61700InstructionRegConst8Type.NA;
                    case 0x4E:
                        return HD61700InstructionRegConst8Type.OR;
                    case 0x4F:
                        return HD61700InstructionRegConst8Type.XR;
                    case 0xCA:
                        return HD61700InstructionRegConst8Type.ADBM;
                    case 0xCB:
                        return HD61700InstructionRegConst8Type.SBBM;
                    default:
                        break;
                }

                // Any opcode outside the table, for example 0x50, ends up here rather than
                // throwing.
                return HD61700InstructionRegConst8Type.Unknown;
            }
        }

        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                // Always two operands: the register from Operand1 and the constant from Operand2.
                return HD61700OperandNumsType.Two;
            }
        }

        public override bool WithJR
        {
            get
            {
                // The jump flag is read from the same second byte that Operand1 decodes as the
                // register, so the two share that byte.
                return HD61700DecodeUtils.IsWithJR(SecondByte);
            }
        }

        public override int JRDistance
        {
            get
            {
                // Unlike its siblings, this does not check WithJR first, so calling it without a
                // jump byte still reads the last byte as a distance.
                return HD61700DecodeUtils.ToJRDistance(LastByte);
            }
        }

        public override bool IsMultibyte
        {
            get
            {
                // This is true only for 0xCA and 0xCB here, since the other known opcodes are in
                // 0x40 to 0x4F.
                return (OpCode & 0xC0) == 0xC0;
            }
        }

        public override int MultibyteSize
        {
            get
            {
                // The size sits in the third byte, as in the register classes; the last byte may be
                // a jump distance. Non-multibyte forms have no size.
                if(!IsMultibyte)
                    throw new InvalidOperationException();

                // Callers should check IsMultibyte first, because the single-byte forms 0x40 to
                // 0x4F take the throw above.
                return HD61700DecodeUtils.ToMultibyteSize(ThirdByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                // Every listed case returns the enum member's name. Renaming a member in
                // HD61700InstructionRegConst8Type therefore changes the printed mnemonic, and
                // Unknown falls through to "???". For example, opcode 0x4A gives "ADB".
                switch (InstructionType)
                {
                    case HD61700InstructionRegConst8Type.ADC:
                    case HD61700InstructionRegConst8Type.SBC:
                    case HD61700InstructionRegConst8Type.LD:
                    case HD61700InstructionRegConst8Type.LDC:
                    case HD61700InstructionRegConst8Type.ANC:
                    case HD61700InstructionRegConst8Type.NAC:
                    case HD61700InstructionRegConst8Type.ORC:
                    case HD61700InstructionRegConst8Type.XRC:
                    case HD61700InstructionRegConst8Type.AD:
                    case HD61700InstructionRegConst8Type.SB:
                    case HD61700InstructionRegConst8Type.ADB:
                    case HD61700InstructionRegConst8Type.SBB:
                    case HD61700InstructionRegConst8Type.AN:
                    case HD61700InstructionRegConst8Type.NA:
                    case HD61700InstructionRegConst8Type.OR:
                    case HD61700InstructionRegConst8Type.XR:
                    case HD61700InstructionRegConst8Type.ADBM:
                    case HD61700InstructionRegConst8Type.SBBM:
                        return InstructionType.ToString();
                    default:
                        break;
                }

                return "???";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                // The register comes from the second byte. The result depends only on
                // HD61700DecodeUtils.ToMainRegister and not on the opcode.
                return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(SecondByte));
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // In the multibyte forms the third byte also carries other bits, so only the low
                // five are kept; for example 0xE3 gives 3.
                if (IsMultibyte)
                    return HD61700OperandByteValue.CreateItem((byte)(ThirdByte & 0x1F));
                else
                    return HD61700OperandByteValue.CreateItem(ThirdByte);
            }
        }

        /// <summary>
        /// The base class is tagged RegConst8, so code that only holds the base type can still tell
        /// this kind apart.
        /// </summary>
        public HD61700InstructionRegConst8() : base(HD61700InstructionType.RegConst8)
        {

        }

        /// <summary>
        /// Addr is the instruction's address and data holds its raw bytes.
        /// </summary>
        public static HD61700InstructionRegConst8 CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionRegConst8();
            // All the byte-reading properties depend on this call having stored the data. An
            // object made with the bare constructor has no bytes until SetAddrAndData runs.
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
