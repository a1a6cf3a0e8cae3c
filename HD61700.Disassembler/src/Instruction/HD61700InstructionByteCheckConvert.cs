/*
 * Decodes the CMP and INV register instructions, their W forms and their multibyte variants.
 * InstructionType keeps opcode bits 7, 6 and 4 to choose the width, and uses bits 5–6 of the
 * second byte to choose the operation. WithJR, IsMultibyte and MultibyteSize test the same opcode
 * bits, so a multibyte encoding never reports a jump. The single operand is the main register in
 * the low five bits of the second byte. CreateItem checks the length and, for one opcode, the jump
 * byte before it stores the bytes.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionByteCheckConvert : AHD61700Instruction
    {
        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700ByteCheckConvertType InstructionType
        {
            get
            {
                // Masking with 0xD0 keeps bits 7, 6 and 4. 0x90 and 0xD0 give the W forms, 0x10
                // and 0x50 give the byte forms, and any opcode with bit 4 clear is Unknown.
                // Example: opcode 0x5B masks to 0x50, so second byte 0x43 (bits 5–6 = 0x40)
                // decodes as INV.
                switch (this.OpCode & 0xD0)
                {
                    case 0x90:
                    case 0xD0:
                        switch (this.SecondByte & (3 << 5))
                        {
                            case (0 << 5):
                                return HD61700ByteCheckConvertType.CMPW;
                            case (2 << 5):
                                return HD61700ByteCheckConvertType.INVW;
                            // The patterns 1 << 5 and 3 << 5 name no CMP or INV form, so they fall
                            // to Unknown.
                            default:
                                return HD61700ByteCheckConvertType.Unknown;
                        }
                    case 0x10:
                    case 0x50:
                        switch (this.SecondByte & (3 << 5))
                        {
                            case (0 << 5):
                                return HD61700ByteCheckConvertType.CMP;
                            case (2 << 5):
                                return HD61700ByteCheckConvertType.INV;
                            default:
                                return HD61700ByteCheckConvertType.Unknown;
                        }
                }
                return HD61700ByteCheckConvertType.Unknown;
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
                // Multibyte encodings, where all three masked bits are set, report no jump, in
                // line with IsMultibyte below.
                if ((this.OpCode & 0xD0) == 0xD0) return false;
                // Opcodes with both 0x40 and 0x10 set, such as 0x5B, never carry one either.
                if ((this.OpCode & 0x50) == 0x50) return false;
                return HD61700DecodeUtils.IsWithJR(this.SecondByte);
            }
        }
        public override int JRDistance
        {
            get
            {
                if (!this.WithJR) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToJRDistance(this.LastByte);
            }
        }

        public override bool IsMultibyte
        {
            get
            {
                // True only when bits 7, 6 and 4 are all set: 0xDB masks to 0xD0 and qualifies,
                // while 0x5B masks to 0x50 and does not.
                return (this.OpCode & 0xD0) == 0xD0;
            }
        }
        public override int MultibyteSize
        {
            get
            {
                // The size is decoded from LastByte. This getter does not check the opcode itself,
                // so read it together with IsMultibyte.
                return HD61700DecodeUtils.ToMultibyteSize(this.LastByte);
            }
        }
        public override string ToNimonic
        {
            get
            {
                // Unknown is printed as "???", as the sibling classes do.
                switch (this.InstructionType)
                {
                    case HD61700ByteCheckConvertType.Unknown:
                        return "???";
                }
                return this.InstructionType.ToString();
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandMainRegister.CreateItem(this.SecondByte & 0x1F);
            }
        }

        protected HD61700InstructionByteCheckConvert()
            : base(HD61700InstructionType.ByteCheckConvert)
        {
        }

        public static HD61700InstructionByteCheckConvert CreateItem(uint addr, byte[] data)
        {
            // The length check runs before data[0] is indexed and before the bytes are stored.
            HD61700DecodeUtils.CheckMinLength(data, 2);
            // Only 0x5B gets the extra jump-byte check.
            if (data[0] == 0x5B) HD61700DecodeUtils.CheckIgnoreJR(data);
            var q = new HD61700InstructionByteCheckConvert();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
