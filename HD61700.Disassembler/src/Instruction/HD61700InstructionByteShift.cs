/*
 * Decodes the DID, DIU, BYD and BYU register instructions and their W forms, using the same byte
 * layout as the byte check/convert decoder. Opcode bits 7, 6 and 4 pick the width and the
 * multibyte mode. Bits 5–6 of the second byte pick one of four operations, and its low five bits
 * name the register. WithJR and IsMultibyte test the same opcode bits, so a multibyte encoding
 * never reports a jump. CreateItem checks the length and, for opcode 0x5A, the jump byte before it
 * stores the bytes.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// DID、DIU、BYD、BYUに相当する命令<br/>
    /// OpCode=0x5A、0x58、0x18、0x59、0x19<br/>
    /// OpCode=0xDA、0x98、0x1A、0xD9、0x19
    /// </summary>
    public class HD61700InstructionByteShift : AHD61700Instruction
    {
        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700ByteShiftInstructionType InstructionType
        {
            get
            {
                // Example: opcode 0x5A masks to 0x50 (byte form) and 0xDA masks to 0xD0 (W form).
                // With second byte 0x25, bits 5–6 are 0x20, so these decode as DIU and DIUW.
                switch (this.OpCode & 0xD0)
                {
                    case 0x90:
                    case 0xD0:
                        switch (this.SecondByte & (3 << 5))
                        {
                            case (0 << 5):
                                return HD61700ByteShiftInstructionType.DIDW;
                            case (1 << 5):
                                return HD61700ByteShiftInstructionType.DIUW;
                            case (2 << 5):
                                return HD61700ByteShiftInstructionType.BYDW;
                            case (3 << 5):
                                return HD61700ByteShiftInstructionType.BYUW;
                            default:
                                return HD61700ByteShiftInstructionType.Unknown;
                        }
                    case 0x10:
                    case 0x50:
                        switch (this.SecondByte & (3 << 5))
                        {
                            case (0 << 5):
                                return HD61700ByteShiftInstructionType.DID;
                            case (1 << 5):
                                return HD61700ByteShiftInstructionType.DIU;
                            case (2 << 5):
                                return HD61700ByteShiftInstructionType.BYD;
                            case (3 << 5):
                                return HD61700ByteShiftInstructionType.BYU;
                            default:
                                return HD61700ByteShiftInstructionType.Unknown;
                        }
                }
                // Reached when bit 4 of the opcode is clear; for example 0x48 masks to 0x40.
                return HD61700ByteShiftInstructionType.Unknown;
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
                // Multibyte opcodes and opcodes matching the 0x50 pattern never carry a jump.
                // Other opcodes, such as 0x19 (masks 0x10) or 0x98 (masks 0x90), let the second
                // byte decide.
                if ((this.OpCode & 0xD0) == 0xD0) return false;
                if ((this.OpCode & 0x50) == 0x50) return false;
                return HD61700DecodeUtils.IsWithJR(this.SecondByte);
            }
        }
        public override int JRDistance
        {
            get
            {
                // Callers must test WithJR first; when a jump is present its distance is taken
                // from LastByte.
                if (!this.WithJR) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToJRDistance(this.LastByte);
            }
        }

        public override bool IsMultibyte
        {
            get
            {
                return (this.OpCode & 0xD0) == 0xD0;
            }
        }
        public override int MultibyteSize
        {
            get
            {
                // Not guarded by IsMultibyte, so callers check that property first.
                return HD61700DecodeUtils.ToMultibyteSize(this.LastByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (this.InstructionType)
                {
                    case HD61700ByteShiftInstructionType.Unknown:
                        return "???";
                }
                return this.InstructionType.ToString();
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                // The low five bits of the second byte give the register; with 0x25 this is
                // register 5.
                return HD61700OperandMainRegister.CreateItem(this.SecondByte & 0x1F);
            }
        }

        /// <summary>
        /// The base receives Bit4Convert as its instruction type.
        /// </summary>
        protected HD61700InstructionByteShift()
            : base(HD61700InstructionType.Bit4Convert)
        {
        }

        public static HD61700InstructionByteShift CreateItem(uint addr, byte[] data)
        {
            HD61700DecodeUtils.CheckMinLength(data, 2);
            // 0x5A masks to 0x50, so WithJR is always false for it. CheckIgnoreJR is applied to
            // its bytes only after the length check has run.
            if (data[0] == 0x5A) HD61700DecodeUtils.CheckIgnoreJR(data);
            var q = new HD61700InstructionByteShift();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
