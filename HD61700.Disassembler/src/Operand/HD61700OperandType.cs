/*
 * HD61700OperandNumsType is the operand count an instruction reports; HD61700OperandType lists the
 * kinds of operand it can carry.
 */
namespace HD61700.Disassembler.Operand
{
    public enum HD61700OperandNumsType
    {
        None,
        One,
        Two
    }
    public enum HD61700OperandType
    {
        Unknown,
        None,
        ByteValue,
        UInt16Value,
        MainRegster,
        BracketMainRegister,
        SIR,
        BracketSIR,
        IndexRegister,
        Flag,
        ByteRegister,
        WordRegister,
        BracketRegister,
        Reg16OffsetMainReg,
        Reg16OffsetExReg,
        Reg16OffsetByte,
        DataArray
    }
}
