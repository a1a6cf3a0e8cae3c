/*
 * Wraps bytes that could not be decoded, together with a note from the caller. CreateItem stores
 * the address, the leftover bytes and the note, which Information then returns.
 */
using HD61700.Disassembler.MemoryReader;

namespace HD61700.Disassembler.Instruction
{
    public class HD61700InstructionUnkown : AHD61700Instruction
    {
        /// <summary>
        /// Stays null when built with the public constructor; only CreateItem sets it.
        /// </summary>
        string information = null;
        public override string Information
        {
            get
            {
                return this.information;
            }
        }

        public HD61700InstructionUnkown() : base(HD61700InstructionType.Unknown)
        {

        }

        public static HD61700InstructionUnkown CreateItem(uint addr, byte[] remain, string info)
        {
            var ret = new HD61700InstructionUnkown();
            ret.SetAddrAndData(addr, remain);
            ret.information = info;

            return ret;
        }

        public override string ToFullDesc
        {
            get
            {
                // BitConverter.ToString gives dash-separated hex: bytes 0x12, 0xAB give "Unknown!:
                // 12-AB".
                return "Unknown!: " + System.BitConverter.ToString(this.Data);
            }
        }
    }
}
