/*
 * The three SIR names SX, SY and SZ, valued 0 to 2.
 */
namespace HD61700.Disassembler.Register
{
    public enum HD61700SIRType
    {
        SX,
        SY,
        SZ
    }
}
