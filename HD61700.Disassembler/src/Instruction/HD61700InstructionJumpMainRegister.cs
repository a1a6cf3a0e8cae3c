/*
 * Decodes register-indirect jumps whose target comes from a main register named in the second
 * byte. Opcode 0xDE yields a plain register operand and 0xDF yields the bracketed form.
 * WithBracket performs the same 0xDF test, so the two stay in step. The mnemonic is always JP,
 * with exactly one operand.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『JP [aa]』、『CALL [aa]』命令のクラスです。
    /// </summary>
    public class HD61700InstructionJumpMainRegister : AHD61700Instruction
    {
        /// <summary>
        /// '[]'付きかどうかを取得します。
        /// </summary>
        public bool WithBracket
        {
            get
            {
                // Matches Operand1, where 0xDF is the only opcode that builds the bracketed
                // register operand.
                return OpCode == 0xDF;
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
                return "JP";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                if (OpCode == 0xDE)
                {
                    return HD61700OperandMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(SecondByte));
                }
                else if(OpCode == 0xDF)
                {
                    return HD61700OperandBracketMainRegister.CreateItem(HD61700DecodeUtils.ToMainRegister(SecondByte));
                }
                else
                {
                    // Any other opcode has no operand shape defined in this class, so reading
                    // Operand1 throws.
                    throw new InvalidOperationException();
                }
            }
        }

        protected HD61700InstructionJumpMainRegister() : base(HD61700InstructionType.JumpMainRegister)
        {

        }

        public static HD61700InstructionJumpMainRegister CreateItem(uint addr, byte[] data)
        {
            var newItem = new HD61700InstructionJumpMainRegister();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
