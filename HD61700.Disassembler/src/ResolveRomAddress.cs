/*
 * Targets for resolving ROM addresses, one per named target, plus None.
 */
namespace HD61700.Disassembler
{
    public enum ResolveRomAddress
    {
        FX870P,
        PB1000,
        PB1000C,
        AI1000,
        None
    }
}
