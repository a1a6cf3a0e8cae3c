/*
 * Category tags that each instruction class passes to the AHD61700Instruction constructor. For
 * example, the single-code class passes SingeCodeInstruction, the register-offset store passes
 * StoreReg16OffsetReg, the unknown-instruction class passes Unknown and raw data passes Data.
 * Members have implicit sequential values, so inserting one renumbers every member after it.
 */
namespace HD61700.Disassembler.Instruction
{
    public enum HD61700InstructionType
    {
        GetSIR,
        SetSIR,

        RegReg,
        RegSIR,
        RegC8,
        RegBracketReg,
        RegConst8,
        RegRegJr,
        Reg,

        StoreConst5ToSIR,
        StoreRegToReg16OfsConst8,
        StoreConst16ToBracetSIR,
        StoreConst16ToReg,
        StoreConst16ToWordReg,
        StoreConst8ToReg,
        StoreLCD,
        StoreLCDConst8,

        LoadLCD,

        CalcReg16OfsRegToReg,
        CalcReg16OfsConstToReg,

        Single,

        Call,
        Jump,
        JumpMainRegister,
        RelativeJump,
        Return,

        PFL,
        PST,
        GST,
        PRE,
        GRE,

        BlockTransfer,
        BlockTransferConst8,

        SearchReg,
        SearchConst8,

        BitConvert,
        Bit4Convert,
        ByteCheckConvert,

        PortFlagConvert,
        SetPortFlag,
        SetPortFlagConst8,

        PSTConst8,

        StoreReg16OffsetReg,
        StoreConstToBracketSIR,
        LoadReg16OffsetReg,

        SingeCodeInstruction,

        Stack,

        Unknown,
        Data
    }
}
