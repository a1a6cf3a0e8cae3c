/*
 * Decodes the single-register rotate and bit-shift instructions (ROD, ROU, BID, BIU and their W
 * forms) from the instruction bytes held by the base class. InstructionType picks the form from
 * bit 7 of the opcode and bits 5–6 of the second byte. ToNimonic prints that choice, and Operand1
 * takes the register from the low five bits of the same second byte. The jump flag and distance
 * are delegated to HD61700DecodeUtils. Instances come from CreateItem, which passes the address
 * and bytes to SetAddrAndData before any property can be read.
 */
using System;
using HD61700.Disassembler.Operand;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionBitShift : AHD61700Instruction
    {
        /// <summary>
        /// タイプの判定
        /// </summary>
        public HD61700BitShiftInstructionType InstructionType
        {
            get
            {
                // Bit 7 of the opcode selects the word-sized W forms, and in both branches bits
                // 5–6 of the second byte choose one of four kinds. Example: second byte 0x45 masks
                // to 0x40 (2 << 5), which gives BIDW when opcode bit 7 is set and BID otherwise.
                if ((this.OpCode & (1 << 7)) == (1 << 7))
                {
                    switch (this.SecondByte & (3 << 5))
                    {
                        case (0 << 5):
                            return HD61700BitShiftInstructionType.RODW;
                        case (1 << 5):
                            return HD61700BitShiftInstructionType.ROUW;
                        case (2 << 5):
                            return HD61700BitShiftInstructionType.BIDW;
                        case (3 << 5):
                            return HD61700BitShiftInstructionType.BIUW;
                        default:
                            return HD61700BitShiftInstructionType.Unknown;
                    }
                }
                else
                {
                    switch (this.SecondByte & (3 << 5))
                    {
                        case (0 << 5):
                            return HD61700BitShiftInstructionType.ROD;
                        case (1 << 5):
                            return HD61700BitShiftInstructionType.ROU;
                        case (2 << 5):
                            return HD61700BitShiftInstructionType.BID;
                        case (3 << 5):
                            return HD61700BitShiftInstructionType.BIU;
                    }
                }
                return HD61700BitShiftInstructionType.Unknown;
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
                return HD61700DecodeUtils.IsWithJR(this.SecondByte);
            }
        }
        public override int JRDistance
        {
            get
            {
                // Callers must test WithJR first, because the distance is read from LastByte only
                // for instructions that carry a jump.
                if (!this.WithJR) throw new InvalidOperationException();
                return HD61700DecodeUtils.ToJRDistance(this.LastByte);
            }
        }

        public override string ToNimonic
        {
            get
            {
                switch (this.InstructionType)
                {
                    case HD61700BitShiftInstructionType.Unknown:
                        return "???";
                }
                // The enum member name is itself the mnemonic text, so renaming a member changes
                // the disassembly output.
                return this.InstructionType.ToString();
            }
        }
        public override AHD61700Operand Operand1
        {
            get
            {
                // The low five bits of the second byte select one of 32 main registers; with
                // second byte 0x45 this is register 5.
                return HD61700OperandMainRegister.CreateItem(this.SecondByte & 0x1F);
            }
        }


        /// <summary>
        /// Protected so that instances are built through CreateItem; the base receives BitConvert
        /// as its instruction type.
        /// </summary>
        protected HD61700InstructionBitShift()
            : base(HD61700InstructionType.BitConvert)
        {
        }

        public static HD61700InstructionBitShift CreateItem(uint addr, byte[] data)
        {
            var q = new HD61700InstructionBitShift();
            q.SetAddrAndData(addr, data);
            return q;
        }
    }
}
