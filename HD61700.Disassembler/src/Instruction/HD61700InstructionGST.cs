/*
 * Decodes GST instructions, reading a byte register and a main register from the same two leading
 * bytes, plus an optional trailing JR offset. CreateItem validates the input before storing it. It
 * demands at least two bytes and runs the ignore-JR check when the first byte is 0x5E or 0x5F.
 * After that the properties decode from Data when read.
 */
using HD61700.Disassembler.Operand;
using HD61700.Disassembler.Register;
using System;

namespace HD61700.Disassembler.Instruction
{
    /// <summary>
    /// 『GST』、『GSTW』命令のクラスです。
    /// </summary>
    public class HD61700InstructionGST : AHD61700Instruction
    {
        public override HD61700OperandNumsType OperandNumType
        {
            get
            {
                return HD61700OperandNumsType.Two;
            }
        }

        public override bool WithJR
        {
            get
            {
                return HD61700DecodeUtils.IsWithJR(Data[1]);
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
                return "GST";
            }
        }

        public override AHD61700Operand Operand1
        {
            get
            {
                return HD61700OperandByteRegister.CreateItem(Data[0], Data[1]);
            }
        }

        public override AHD61700Operand Operand2
        {
            get
            {
                // The low five bits of the second byte give the register index; for example 0x83 &
                // 0x1F yields 3.
                return HD61700OperandMainRegister.CreateItem(Data[1] & 0x1F);
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        protected HD61700InstructionGST() : base(HD61700InstructionType.GST)
        {

        }

        /// <summary>
        /// アイテムを生成します。
        /// </summary>
        /// <param name="addr">アドレスです。</param>
        /// <param name="data">データです。</param>
        /// <returns>生成されたアイテムです。</returns>
        public static HD61700InstructionGST CreateItem(uint addr, byte[] data)
        {
            // Fails early on short input, so the Data[1] reads in the properties cannot run past
            // the end of the array.
            HD61700DecodeUtils.CheckMinLength(data, 2);

            // Only these two first bytes get the ignore-JR check; any other GST opcode goes
            // straight to construction.
            if (data[0] == 0x5E || data[0] == 0x5F)
            {
                HD61700DecodeUtils.CheckIgnoreJR(data);
            }

            var newItem = new HD61700InstructionGST();
            newItem.SetAddrAndData(addr, data);
            return newItem;
        }
    }
}
