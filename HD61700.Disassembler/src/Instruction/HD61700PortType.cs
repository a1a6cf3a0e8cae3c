/*
 * Set and get port/flag kinds; PPO/GPO share 0x00 and PFL/GFL share 0x40.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700PortSetFlagType
    {
        PPO = 0x00,
        PFL = 0x40,

        Unknown = 0xffff
    }
    public enum HD61700PortGetFlagType
    {
        GPO = 0x00,
        GFL = 0x40,

        Unknown = 0xffff
    }
}
