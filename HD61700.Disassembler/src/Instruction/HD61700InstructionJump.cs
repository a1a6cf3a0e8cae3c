/*
 * Decodes jump instructions whose target is a 16-bit address held in the second and third bytes.
 * Opcode 0x37 has the address as its only operand. Other opcodes carry a flag operand first, equal
 * to the opcode minus 0x30, and the address second. The label table passed to CreateItem is kept
 * and handed to each address operand this class builds.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Table;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『JPF』、『JP』、『CALLF』、『CALL』アセンブラ命令のクラスです。
    /// </summary>
    public class HD61700InstructionJump : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                if (OpCode == 0x37)
                {
                    return HD61700OperandNumsType.One;
                }

                return HD61700OperandNumsType.Two;
            }
        }

        /// <summary>
        /// 飛ぶ先のアドレスです。
        /// </summary>
        public int DestAddr
        {
            get
            {
                // BitConverter reads the two bytes at index 1 in the machine's byte order, which
                // is little-endian on common platforms; for example bytes 0x34, 0x12 give 0x1234.
                return BitConverter.ToUInt16(Data, 1);
            }
        }

        public override string ToNimonic
        {
            get
            {
                return "JP";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                if (OpCode == 0x37)
                {
                    return HD61700OperandUInt16Value.CreateItem(BitConverter.ToUInt16(Data, 1), refLblTable);
                }
                else
                {
                    // For example, opcode 0x32 gives flag index 2.
                    return HD61700OperandFlag.CreateItem(OpCode - 0x30);
                }
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                if (OpCode == 0x37)
                {
                    // The 0x37 form has no second operand, so asking for one throws.
                    throw new InvalidOperationException();
                }

                return HD61700OperandUInt16Value.CreateItem(BitConverter.ToUInt16(Data, 1), refLblTable);
            }
        }

        /// <summary>
        /// 参照しているラベルテーブルです。
        /// </summary>
        private AddressLabelTable refLblTable = null;

        protected HD61700InstructionJump() : base(HD61700InstructionType.Jump)
        {

        }

        public static HD61700InstructionJump CreateItem(uint addr, byte[] src, AddressLabelTable refLblTable)
        {
            var newItem = new HD61700InstructionJump();
            newItem.SetAddrAndData(addr, src);
            newItem.refLblTable = refLblTable;
            return newItem;
        }
    }
}
