/*
 * Turns a byte buffer into a list of decoded HD61700 instruction objects, one per opcode found.
 * BytesToOpcode wraps the buffer in a reader for either internal ROM or plain memory, then loops.
 * Each pass calls ReadCommit, stops when the reader reports IsEnd, and otherwise switches on the
 * first byte to a private Decode method. That method works out the instruction length from the
 * first and second bytes and hands the start address and bytes to a CreateItem factory. The reader
 * and the optional address label table are shared state for every Decode call. Errors become
 * "Error!" entries rather than escaping to the caller.
 */
using HD61700.Disassembler.Instruction;
using HD61700.Disassembler.MemoryReader;
using HD61700.Disassembler.Table;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace HD61700.Disassembler
{
    /// <summary>
    /// Results are built only inside the static BytesToOpcode; the returned object is a finished
    /// list plus thin accessors onto the reader.
    /// </summary>
    public class HD61700Decode
    {
        public static string Version { get { return "Version 1.0.0.0 [2020.8.6]"; } }

        /// <summary>
        /// Instructions in the order they were decoded; the only writers are the Add calls inside
        /// BytesToOpcode. The attribute hides the raw list from the debugger's variable view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<AHD61700Instruction> results = new List<AHD61700Instruction>();
        /// <summary>
        /// Despite its name this is a property, not an enumerator method; each enumeration walks
        /// results from the start, so callers can iterate more than once.
        /// </summary>
        public IEnumerable<AHD61700Instruction> GetEnumerator { get { foreach (var elm in results) { yield return elm; } } }

        /// <summary>
        /// Cursor over the source bytes, shared by every Decode method; it is set once in
        /// BytesToOpcode, before any Decode method runs.
        /// </summary>
        IHD61700MemoryReader reader;
        /// <summary>
        /// Label table handed to the jump, call and 16-bit constant factories so they can resolve
        /// addresses; it is null when the two-argument overload is used.
        /// </summary>
        AddressLabelTable tblROMAddr;
        /// <summary>
        /// Protected so that callers obtain instances through BytesToOpcode, which fills reader,
        /// tblROMAddr and results before returning.
        /// </summary>
        protected HD61700Decode() { }

        /// <summary>
        /// Treats src as plain memory starting at addr, with no label table, so address-bearing
        /// instructions get a null table.
        /// </summary>
        public static HD61700Decode BytesToOpcode(uint addr, byte[] src)
        {
            return BytesToOpcode(addr, src, false, null);
        }

        /// <summary>
        /// Takes the start address and the internal-ROM choice from the setting object; setVal must
        /// not be null, since both fields are read from it.
        /// </summary>
        public static HD61700Decode BytesToOpcode(byte[] src, HD61700DisassembleSetting setVal, AddressLabelTable tbl)
        {
            return BytesToOpcode(setVal.address, src, setVal.IsInternalRom, tbl);
        }

        /// <summary>
        /// Runs the whole decode eagerly and returns the filled object. It never lets an exception
        /// out of the loop: failures are recorded as HD61700InstructionUnkown entries with an
        /// "Error!: " message.
        /// </summary>
        public static HD61700Decode BytesToOpcode(uint addr, byte[] src, bool isInternalROM, AddressLabelTable resolveROMAddress)
        {
            HD61700Decode ret = new HD61700Decode();
            ret.tblROMAddr = resolveROMAddress;
            // The reader type decides how src is interpreted; the rest of the decoding only talks
            // to IHD61700MemoryReader, so both kinds of reader share the same opcode logic.
            if (isInternalROM)
                ret.reader = HD61700InternalROMReader.Create(addr, src);
            else
                ret.reader = HD61700MemoryByteReader.Create(addr, src);

            // This outer try catches anything the inner handler rethrows, ends the loop and
            // records one final entry, so the caller always gets a result.
            try
            {
                while (true)
                {
                    // ReadCommit runs at the top of each pass, before IsEnd and FirstCode are
                    // consulted. Each instruction therefore starts from the state left by the
                    // previous Decode call's reads.
                    ret.reader.ReadCommit();
                    if (ret.reader.IsEnd)
                    {
                        break;
                    }

                    // Saved before the switch so that, if decoding fails partway through, the
                    // error entry can still be placed at the address where the instruction began.
                    var startCode = ret.reader.CurrentAddress;
                    try
                    {
                        // Every one of the 256 first-byte values has a case below. Opcodes sharing
                        // a length rule go to the same Decode method, and that method uses
                        // FirstCode again where the length differs within the group.
                        switch (ret.reader.FirstCode)
                        {
                            // Opcodes 0x70 to 0x77 are always read as a 3-byte call with label
                            // resolution.
                            case 0x70:
                            case 0x71:
                            case 0x72:
                            case 0x73:
                            case 0x74:
                            case 0x75:
                            case 0x76:
                            case 0x77:
                                ret.results.Add(ret.DecodeCall()); break;

                            // Three ranges share the register-register decoder: 0x00 to 0x0F, 0x80
                            // to 0x8F, and 0xC0 to 0xCF except 0xCA and 0xCB. DecodeRegReg splits
                            // them by the top two bits of the first byte.
                            case 0x00:
                            case 0x01:
                            case 0x02:
                            case 0x03:
                            case 0x04:
                            case 0x05:
                            case 0x06:
                            case 0x07:
                            case 0x08:
                            case 0x09:
                            case 0x0a:
                            case 0x0b:
                            case 0x0c:
                            case 0x0d:
                            case 0x0e:
                            case 0x0f:

                            case 0x80:
                            case 0x81:
                            case 0x82:
                            case 0x83:
                            case 0x84:
                            case 0x85:
                            case 0x86:
                            case 0x87:
                            case 0x88:
                            case 0x89:
                            case 0x8a:
                            case 0x8b:
                            case 0x8c:
                            case 0x8d:
                            case 0x8e:
                            case 0x8f:

                            case 0xC0:
                            case 0xC1:
                            case 0xC2:
                            case 0xC3:
                            case 0xC4:
                            case 0xC5:
                            case 0xC6:
                            case 0xC7:
                            case 0xC8:
                            case 0xC9:
                            case 0xCC:
                            case 0xCD:
                            case 0xCE:
                            case 0xCF:
                                ret.results.Add(ret.DecodeRegReg()); break;

                            // These four opcodes can be 2 to 4 bytes long, depending on
                            // IsExRegister and IsWithJR applied to the second byte.
                            case 0x10:
                            case 0x11:
                            case 0x90:
                            case 0x91:
                                ret.results.Add(ret.DecodeRegBracketReg()); break;

                            case 0x12:
                            case 0x92:
                            case 0xD2:
                                ret.results.Add(ret.DecodeStoreLCD()); break;

                            case 0x13:
                            case 0x53:
                            case 0x93:
                            case 0xD3:
                                ret.results.Add(ret.DecodeLoadLCD()); break;

                            case 0x14:
                            case 0x94:
                            case 0xD4:
                                ret.results.Add(ret.DecodePFL()); break;

                            case 0x15:
                            case 0x95:
                            case 0xD5:
                                ret.results.Add(ret.DecodeSetSIR()); break;

                            case 0x16:
                            case 0x17:
                                ret.results.Add(ret.DecodePST()); break;

                            case 0x18:
                            case 0x19:
                            case 0x98:
                            case 0x99:
                                ret.results.Add(ret.DecodeBitConvert()); break;

                            case 0x1A:
                            case 0x5A:
                            case 0x9A:
                            case 0xDA:
                                ret.results.Add(ret.Decode4BitConvert()); break;

                            case 0x1B:
                            case 0x5B:
                            case 0x9B:
                            case 0xDB:
                                ret.results.Add(ret.DecodeByteCheckConvert()); break;

                            case 0x1C:
                            case 0x9C:
                                ret.results.Add(ret.DecodePortFlagConvert()); break;

                            case 0x1D:
                            case 0x9D:
                                ret.results.Add(ret.DecodeGetSIR()); break;

                            case 0x1E:
                            case 0x1F:
                            case 0x5E:
                            case 0x5F:
                                ret.results.Add(ret.DecodeGST()); break;

                            case 0x20:
                            case 0x21:
                            case 0x22:
                            case 0x23:
                            case 0x24:
                            case 0x25:
                            case 0xA0:
                            case 0xA1:
                            case 0xA2:
                            case 0xA3:
                            case 0xA4:
                            case 0xA5:
                            case 0xE0:
                            case 0xE1:
                            case 0xE2:
                            case 0xE3:
                            case 0xE4:
                            case 0xE5:
                                ret.results.Add(ret.DecodeStoreRegOfsReg()); break;

                            case 0x28:
                            case 0x29:
                            case 0x2A:
                            case 0x2B:
                            case 0x2C:
                            case 0x2D:
                            case 0xA8:
                            case 0xA9:
                            case 0xAA:
                            case 0xAB:
                            case 0xAC:
                            case 0xAD:
                            case 0xE8:
                            case 0xE9:
                            case 0xEA:
                            case 0xEB:
                            case 0xEC:
                            case 0xED:
                                ret.results.Add(ret.DecodeLoadRegOfsReg()); break;

                            // Stack opcodes come from four rows, and DecodeStackInstruction gives
                            // the 0x6x and 0xEx rows 3 bytes and the 0x2x and 0xAx rows 2.
                            case 0x26:
                            case 0x27:
                            case 0x2E:
                            case 0x2F:
                            case 0x66:
                            case 0x67:
                            case 0x6E:
                            case 0x6F:
                            case 0xA6:
                            case 0xA7:
                            case 0xAE:
                            case 0xAF:
                            case 0xE6:
                            case 0xE7:
                            case 0xEE:
                            case 0xEF:
                                ret.results.Add(ret.DecodeStackInstruction()); break;

                            case 0x30:
                            case 0x31:
                            case 0x32:
                            case 0x33:
                            case 0x34:
                            case 0x35:
                            case 0x36:
                            case 0x37:
                                ret.results.Add(ret.DecodeJPInstruction()); break;

                            case 0x38:
                            case 0x39:
                            case 0x3A:
                            case 0x3B:
                            case 0x3C:
                            case 0x3D:
                            case 0x3E:
                            case 0x3F:

                            case 0xB8:
                            case 0xB9:
                            case 0xBA:
                            case 0xBB:
                            case 0xBC:
                            case 0xBD:
                            case 0xBE:
                            case 0xBF:
                                ret.results.Add(ret.DecodeOfsRegReg()); break;

                            case 0x40:
                            case 0x41:
                            case 0x42:
                            case 0x43:
                            case 0x44:
                            case 0x45:
                            case 0x46:
                            case 0x47:
                            case 0x48:
                            case 0x49:
                            case 0x4A:
                            case 0x4B:
                            case 0x4C:
                            case 0x4D:
                            case 0x4E:
                            case 0x4F:

                            // 0xCA and 0xCB are pulled out of the 0xC0 row and join 0x40 to 0x4F
                            // as register-with-8-bit-constant forms.
                            case 0xCA:
                            case 0xCB:
                                ret.results.Add(ret.DecodeRegConst8()); break;

                            case 0x50:
                                ret.results.Add(ret.DecodeStoreRegToBracketSIR()); break;

                            case 0x51:
                                ret.results.Add(ret.DecodeStoreConst8ToReg()); break;

                            case 0x52:
                                ret.results.Add(ret.DecodeStoreConst8ToLCD()); break;

                            case 0x54:
                                ret.results.Add(ret.DecodePortFlagConst8()); break;

                            case 0x55:
                                ret.results.Add(ret.DecodeStoreConst5ToSIR()); break;

                            case 0x56:
                            case 0x57:
                                ret.results.Add(ret.DecodePSTConst8()); break;

                            case 0x58:
                            case 0x59:
                                ret.results.Add(ret.DecodeBlockTransferConst8()); break;

                            case 0x5C:
                            case 0x5D:
                                ret.results.Add(ret.DecodeSearchConst8()); break;

                            case 0x60:
                            case 0x61:
                            case 0x62:
                            case 0x63:
                            case 0x64:
                            case 0x65:
                            case 0x68:
                            case 0x69:
                            case 0x6A:
                            case 0x6B:
                            case 0x6C:
                            case 0x6D:
                                ret.results.Add(ret.DecodeStoreRegToReg16OfsConst8()); break;

                            case 0x78:
                            case 0x79:
                            case 0x7A:
                            case 0x7B:
                            case 0x7C:
                            case 0x7D:
                            case 0x7E:
                            case 0x7F:
                                ret.results.Add(ret.DecodeCalcReg16OfsConstToReg()); break;

                            case 0x96:
                            case 0x97:
                                ret.results.Add(ret.DecodePRE()); break;

                            case 0x9E:
                            case 0x9F:
                                ret.results.Add(ret.DecodeGRE()); break;

                            case 0xB0:
                            case 0xB1:
                            case 0xB2:
                            case 0xB3:
                            case 0xB4:
                            case 0xB5:
                            case 0xB6:
                            case 0xB7:
                                ret.results.Add(ret.DecodeJRInstruction()); break;

                            case 0xD0:
                                ret.results.Add(ret.DecodeConst16ToBracketSIR()); break;

                            case 0xD1:
                                ret.results.Add(ret.DecodeConst16ToReg()); break;

                            case 0xD6:
                            case 0xD7:
                                ret.results.Add(ret.DecodePREConst16()); break;

                            case 0xD8:
                            case 0xD9:
                                ret.results.Add(ret.DecodeBlockTransfer()); break;

                            case 0xDC:
                            case 0xDD:
                                ret.results.Add(ret.DecodeSearchInstruction()); break;

                            case 0xDE:
                            case 0xDF:
                                ret.results.Add(ret.DecodeJumpMainRegister()); break;

                            // 0xF0 to 0xF7 and 0xF8 to 0xFF are both single-byte opcodes, but they
                            // are built by different factories: return instructions versus other
                            // one-byte codes.
                            case 0xF0:
                            case 0xF1:
                            case 0xF2:
                            case 0xF3:
                            case 0xF4:
                            case 0xF5:
                            case 0xF6:
                            case 0xF7:
                                ret.results.Add(ret.DecodeReturnInstruction()); break;

                            case 0xF8:
                            case 0xF9:
                            case 0xFA:
                            case 0xFB:
                            case 0xFC:
                            case 0xFD:
                            case 0xFE:
                            case 0xFF:
                                ret.results.Add(ret.DecodeSingleCodeInstruction()); break;

                            default:
                                ret.results.Add(HD61700InstructionUnkown.CreateItem(ret.reader.CurrentAddress, ret.reader.ReadRemainCodes(), "Unknown code!"));
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If some bytes of this instruction were already read, they become an
                        // error entry at startCode and the loop goes on to the next ReadCommit. If
                        // nothing was read, the exception is rethrown to the outer handler, which
                        // ends decoding.
                        if (ret.reader.GetReadedLegnth != 0)
                            ret.results.Add(HD61700InstructionUnkown.CreateItem(startCode, ret.reader.GetReaded(), "Error!: " + ex.Message));
                        else
                            throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached either by a rethrow from the inner handler or by a failure in ReadCommit
                // or IsEnd. The bytes from ToRemainCodes are recorded as one final error entry and
                // the while loop is not resumed.
                ret.results.Add(HD61700InstructionUnkown.CreateItem(ret.reader.CurrentAddress, ret.reader.ToRemainCodes, "Error!: " + ex.Message));
            }
            // Returned in every case, whether or not an error cut decoding short; callers tell
            // failures apart by the HD61700InstructionUnkown entries in the results.
            return ret;
        }


        /// <summary>
        /// These members forward to the shared reader. In each Decode method curAddr is passed
        /// before ReadBytes, and C# evaluates arguments left to right, so the address is taken
        /// before the bytes are read.
        /// </summary>
        public uint curAddr { get { return reader.CurrentAddress; } }
        public byte[] ReadBytes(int siz) { return reader.ReadBytes(siz); }
        public void CheckLength(int siz) { reader.CheckLength(siz); }
        public byte FirstCode { get { return reader.FirstCode; } }
        public byte SecondCode { get { return reader.SecondCode; } }

        /// <summary>
        /// Opcode 0x52 is always taken as 2 bytes.
        /// </summary>
        private AHD61700Instruction DecodeStoreConst8ToLCD()
        {
            return HD61700InstructionStoreLCDConst8.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x58 and 0x59 are always 2 bytes, unlike the register forms 0xD8 and 0xD9, which
        /// DecodeBlockTransfer reads as 1 byte.
        /// </summary>
        private AHD61700Instruction DecodeBlockTransferConst8()
        {
            return HD61700InstructionBlockTransferConst8.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcode 0x54 is fixed at 3 bytes, with no IsWithJR test.
        /// </summary>
        private AHD61700Instruction DecodePortFlagConst8()
        {
            return HD61700InstructionSetPortFlagConst8.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcode 0x51 is fixed at 3 bytes.
        /// </summary>
        private AHD61700Instruction DecodeStoreConst8ToReg()
        {
            return HD61700InstructionStoreConst8ToReg.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcodes 0x5C and 0x5D are fixed at 2 bytes.
        /// </summary>
        private AHD61700Instruction DecodeSearchConst8()
        {
            return HD61700InstructionSearchConst8.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x1D and 0x9D are 3 bytes when IsWithJR accepts the second byte and 2 otherwise.
        /// No CheckLength runs before SecondCode is read here.
        /// </summary>
        private AHD61700Instruction DecodeGetSIR()
        {
            if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                return HD61700InstructionGetSIR.CreateItem(curAddr, ReadBytes(3));
            else
                return HD61700InstructionGetSIR.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x15 and 0x95 vary with IsWithJR (2 or 3 bytes); only 0xD5 reaches the else
        /// branch and is always 3 bytes.
        /// </summary>
        private AHD61700Instruction DecodeSetSIR()
        {
            //●6-adrs,6-co,●11-adrs,11-co,5-const,1-flag
            if (FirstCode == 0x15 || FirstCode == 0x95)
            {
                if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                    return HD61700InstructionSetSIR.CreateItem(curAddr, ReadBytes(3));
                else
                    return HD61700InstructionSetSIR.CreateItem(curAddr, ReadBytes(2));
            }
            else
            {
                return HD61700InstructionSetSIR.CreateItem(curAddr, ReadBytes(3));
            }
        }

        /// <summary>
        /// Opcode 0x53 is fixed at 2 bytes, 0x13 and 0x93 are 2 or 3 depending on IsWithJR, and
        /// 0xD3 is always 3.
        /// </summary>
        private AHD61700Instruction DecodeLoadLCD()
        {
            //●6-adrs,6-co,●11-adrs,11-co,?,5-const                       
            //●6-adrs,6-co,●11-adrs,11-co,?,0(l),1(r),1(flag),5-const     
            if (FirstCode == 0x53)
                return HD61700InstructionLoadLCD.CreateItem(curAddr, ReadBytes(2));

            else if (FirstCode == 0x13 || FirstCode == 0x93)
            {
                if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                    return HD61700InstructionLoadLCD.CreateItem(curAddr, ReadBytes(3));
                else
                    return HD61700InstructionLoadLCD.CreateItem(curAddr, ReadBytes(2));
            }
            else
            {
                return HD61700InstructionLoadLCD.CreateItem(curAddr, ReadBytes(3));
            }
        }

        /// <summary>
        /// Opcodes 0x12 and 0x92 take 2 bytes, or 3 when IsWithJR accepts the second byte; 0xD2
        /// falls to the else branch and is always 3.
        /// </summary>
        private AHD61700Instruction DecodeStoreLCD()
        {
            //●6-adrs,6-co,●11-adrs,11-co,1-const,5-size
            //●6-adrs,6-co,●11-adrs,11-co. 1-01,1-size,5-const
            if (FirstCode == 0x12 || FirstCode == 0x92)
            {
                if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                    return HD61700InstructionStoreLCD.CreateItem(curAddr, ReadBytes(3));
                else
                    return HD61700InstructionStoreLCD.CreateItem(curAddr, ReadBytes(2));
            }

            else
                return HD61700InstructionStoreLCD.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcodes 0xF0 to 0xF7 are taken as 1 byte each.
        /// </summary>
        private AHD61700Instruction DecodeReturnInstruction()
        {
            return HD61700InstructionReturn.CreateItem(curAddr, ReadBytes(1));
        }
        /// <summary>
        /// Opcodes 0xDE and 0xDF are 2 bytes: the opcode and one operand byte.
        /// </summary>
        private AHD61700Instruction DecodeJumpMainRegister()
        {
            return HD61700InstructionJumpMainRegister.CreateItem(curAddr, ReadBytes(2));
        }
        /// <summary>
        /// Opcodes 0xDC and 0xDD are fixed at 2 bytes, whereas their constant forms 0x5C and 0x5D
        /// go to DecodeSearchConst8.
        /// </summary>
        private AHD61700Instruction DecodeSearchInstruction()
        {
            return HD61700InstructionSearchReg.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0xD8 and 0xD9 are decoded from the opcode byte alone.
        /// </summary>
        private AHD61700Instruction DecodeBlockTransfer()
        {
            return HD61700InstructionBlockTransfer.CreateItem(curAddr, ReadBytes(1));
        }

        /// <summary>
        /// Opcodes 0xD6 and 0xD7 are 4 bytes and receive the label table, so the 16-bit constant
        /// can be shown as a known address.
        /// </summary>
        private AHD61700Instruction DecodePREConst16()
        {
            return HD61700InstructionStoreConst16ToWordReg.CreateItem(curAddr, ReadBytes(4), this.tblROMAddr);
        }

        /// <summary>
        /// Opcode 0xD1 is 4 bytes and receives the label table for the 16-bit constant.
        /// </summary>
        private AHD61700Instruction DecodeConst16ToReg()
        {
            return HD61700InstructionStoreConst16ToReg.CreateItem(curAddr, ReadBytes(4), this.tblROMAddr);
        }

        /// <summary>
        /// Opcode 0xD0 is 4 bytes and receives the label table as well.
        /// </summary>
        private AHD61700Instruction DecodeConst16ToBracketSIR()
        {
            return HD61700InstructionStoreConst16ToBracketSIR.CreateItem(curAddr, ReadBytes(4), this.tblROMAddr);
        }

        /// <summary>
        /// Opcodes 0xB0 to 0xB7 are 2 bytes, the opcode plus one displacement byte; the label table
        /// is passed so the factory can name the target.
        /// </summary>
        private AHD61700Instruction DecodeJRInstruction()
        {
            return HD61700InstructionRelativeJump.CreateItem(curAddr, ReadBytes(2), this.tblROMAddr);
        }

        /// <summary>
        /// The 2-byte check runs before SecondCode is read. The 3-byte check runs only when
        /// IsWithJR asks for the extra byte, so a 2-byte form at the very end of the buffer is
        /// still accepted.
        /// </summary>
        private AHD61700Instruction DecodeGRE()
        {
            CheckLength(2);
            if (HD61700DecodeUtils.IsWithJR(SecondCode))
            {
                CheckLength(3);
                return HD61700InstructionGRE.CreateItem(curAddr, ReadBytes(3));
            }
            else
            {
                return HD61700InstructionGRE.CreateItem(curAddr, ReadBytes(2));
            }
        }

        /// <summary>
        /// Same length rule as DecodeGRE, for opcodes 0x96 and 0x97: 2 bytes, or 3 when IsWithJR
        /// accepts the second byte.
        /// </summary>
        private AHD61700Instruction DecodePRE()
        {
            CheckLength(2);
            if (HD61700DecodeUtils.IsWithJR(SecondCode))
            {
                CheckLength(3);
                return HD61700InstructionPRE.CreateItem(curAddr, ReadBytes(3));
            }
            else
            {
                return HD61700InstructionPRE.CreateItem(curAddr, ReadBytes(2));
            }
        }

        /// <summary>
        /// Opcodes 0x78 to 0x7F are always 3 bytes, and the length is checked before reading.
        /// </summary>
        private AHD61700Instruction DecodeCalcReg16OfsConstToReg()
        {
            CheckLength(3);
            return HD61700InstructionCalcReg16OfsConstToReg.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcodes 0x60 to 0x65 and 0x68 to 0x6D are fixed at 3 bytes.
        /// </summary>
        private AHD61700Instruction DecodeStoreRegToReg16OfsConst8()
        {
            return HD61700InstructionStoreRegToReg16OfsConst8.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcodes 0x56 and 0x57 are fixed at 3 bytes, unlike their register forms 0x16 and 0x17.
        /// </summary>
        private AHD61700Instruction DecodePSTConst8()
        {
            return HD61700InstructionPSTConst8.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcode 0x55 is fixed at 2 bytes.
        /// </summary>
        private AHD61700Instruction DecodeStoreConst5ToSIR()
        {
            return HD61700InstructionStoreConst5ToSIR.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcode 0x50 is fixed at 3 bytes.
        /// </summary>
        private AHD61700Instruction DecodeStoreRegToBracketSIR()
        {
            return HD61700InstructionStoreByteToBracketSIR.CreateItem(curAddr, ReadBytes(3));

        }

        /// <summary>
        /// Opcodes 0x40 to 0x4F, 0xCA and 0xCB are 3 bytes, or 4 when IsWithJR accepts the second
        /// byte. For example, 0x40 followed by a byte that IsWithJR accepts reads 4 bytes.
        /// </summary>
        private AHD61700Instruction DecodeRegConst8()
        {
            CheckLength(3);
            if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
            {
                return HD61700InstructionRegConst8.CreateItem(curAddr, ReadBytes(4));
            }
            else
                return HD61700InstructionRegConst8.CreateItem(curAddr, ReadBytes(3));
        }

        /// <summary>
        /// Opcodes 0x38 to 0x3F and 0xB8 to 0xBF are 3 bytes when bits 5 and 6 of the second byte
        /// are both set. For example, 0x65 &amp; 0x60 = 0x60 gives 3 bytes, while 0x45 &amp; 0x60 =
        /// 0x40 gives 2.
        /// </summary>
        private AHD61700Instruction DecodeOfsRegReg()
        {
            CheckLength(2);

            if ((this.SecondCode & 0x60) == 0x60)
            {
                return HD61700InstructionCalcReg16OfsRegToReg.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionCalcReg16OfsRegToReg.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x30 to 0x37 are 3 bytes, the opcode plus a 16-bit target, resolved through the
        /// label table.
        /// </summary>
        private AHD61700Instruction DecodeJPInstruction()
        {
            return HD61700InstructionJump.CreateItem(curAddr, ReadBytes(3), this.tblROMAddr);
        }

        /// <summary>
        /// Length comes from the first byte only, after checking 2 bytes exist. 0x66, 0x67, 0x6E
        /// and 0x6F match the list. 0xE6 &amp; 0xE0 = 0xE0 also gives 3 bytes, while 0xA6 &amp;
        /// 0xE0 = 0xA0 and 0x26 &amp; 0xE0 = 0x20 fall through to 2.
        /// </summary>
        private AHD61700Instruction DecodeStackInstruction()
        {
            CheckLength(2);

            if (HD61700DecodeUtils.IsEqualAny(FirstCode, new byte[] { 0x66, 0x67, 0x6E, 0x6F }))
                return HD61700InstructionStack.CreateItem(curAddr, ReadBytes(3));

            else if ((FirstCode & 0xE0) == 0xE0)
            {
                return HD61700InstructionStack.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionStack.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0xF8 to 0xFF are 1 byte each.
        /// </summary>
        private AHD61700Instruction DecodeSingleCodeInstruction()
        {
            return HD61700InstructionSingleCode.CreateItem(curAddr, ReadBytes(1));
        }

        /// <summary>
        /// Opcodes 0xE8 to 0xED pass the first test (0xE8 &amp; 0xE0 = 0xE0) and are always 3
        /// bytes. The 0x28 and 0xA8 rows are 3 bytes only when bits 5 and 6 of the second byte are
        /// both set: 0x28 followed by 0x65 gives 3 bytes, and 0x28 followed by 0x45 gives 2.
        /// </summary>
        private AHD61700Instruction DecodeLoadRegOfsReg()
        {
            CheckLength(2);

            if ((FirstCode & 0xE0) == 0xE0)
                return HD61700InstructionLoadRegFromReg16OffsetReg.CreateItem(curAddr, ReadBytes(3));
            else if ((SecondCode & 0x60) == 0x60)
            {
                CheckLength(3);
                return HD61700InstructionLoadRegFromReg16OffsetReg.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionLoadRegFromReg16OffsetReg.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Mirrors DecodeLoadRegOfsReg for the store rows 0x20 to 0x25, 0xA0 to 0xA5 and 0xE0 to
        /// 0xE5: the 0xE row is always 3 bytes, and the others are 3 only when the second byte has
        /// both 0x60 bits set.
        /// </summary>
        private AHD61700Instruction DecodeStoreRegOfsReg()
        {
            CheckLength(2);
            if ((FirstCode & 0xE0) == 0xE0)
                return HD61700InstructionStoreRegToReg16OffsetReg.CreateItem(curAddr, ReadBytes(3));
            else if ((SecondCode & 0x60) == 0x60)
            {
                CheckLength(3);
                return HD61700InstructionStoreRegToReg16OffsetReg.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionStoreRegToReg16OffsetReg.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x5E and 0x5F are fixed at 2 bytes; 0x1E and 0x1F take a third byte only when
        /// IsWithJR accepts the second.
        /// </summary>
        private AHD61700Instruction DecodeGST()
        {
            CheckLength(2);

            if (FirstCode == 0x5E || FirstCode == 0x5F)
                return HD61700InstructionGST.CreateItem(curAddr, ReadBytes(2));

            else if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
            {
                CheckLength(3);
                return HD61700InstructionGST.CreateItem(curAddr, ReadBytes(3));
            }
            else
            {
                return HD61700InstructionGST.CreateItem(curAddr, ReadBytes(2));
            }
        }

        /// <summary>
        /// Opcodes 0x1C and 0x9C are 3 bytes when IsWithJR accepts the second byte, otherwise 2.
        /// </summary>
        private AHD61700Instruction DecodePortFlagConvert()
        {
            if (FirstCode >= 0xD0)
                return HD61700InstructionGetPortFlag.CreateItem(curAddr, ReadBytes(3));

            if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                return HD61700InstructionGetPortFlag.CreateItem(curAddr, ReadBytes(3));
            else
                return HD61700InstructionGetPortFlag.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Among this method's opcodes only 0xDB passes the first test (0xDB &amp; 0xD0 = 0xD0) and
        /// is always 3 bytes; 0x1B &amp; 0xD0 = 0x10 and 0x9B &amp; 0xD0 = 0x90 fail it. 0x5B is
        /// fixed at 2 bytes, and 0x1B and 0x9B depend on IsWithJR.
        /// </summary>
        private AHD61700Instruction DecodeByteCheckConvert()
        {
            CheckLength(2);

            if ((FirstCode & 0xD0) == 0xD0)
                return HD61700InstructionByteCheckConvert.CreateItem(curAddr, ReadBytes(3));

            else if (FirstCode == 0x5B)
                return HD61700InstructionByteCheckConvert.CreateItem(curAddr, ReadBytes(2));

            else if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
            {
                return HD61700InstructionByteCheckConvert.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionByteCheckConvert.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Same split as DecodeByteCheckConvert: 0xDA is 3 bytes, 0x5A is 2, and 0x1A and 0x9A are
        /// 3 or 2 depending on IsWithJR.
        /// </summary>
        private AHD61700Instruction Decode4BitConvert()
        {
            CheckLength(2);
            if ((FirstCode & 0xD0) == 0xD0)
                return HD61700InstructionByteShift.CreateItem(curAddr, ReadBytes(3));
            else if (FirstCode == 0x5A)
                return HD61700InstructionByteShift.CreateItem(curAddr, ReadBytes(2));
            else if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
            {
                return HD61700InstructionByteShift.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionByteShift.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x18, 0x19, 0x98 and 0x99 are 3 bytes when IsWithJR accepts the second byte,
        /// otherwise 2.
        /// </summary>
        private AHD61700Instruction DecodeBitConvert()
        {
            CheckLength(2);

            if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
            {
                return HD61700InstructionBitShift.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionBitShift.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcodes 0x16 and 0x17 are checked for 2 bytes, then for 3 only when IsWithJR asks for
        /// the extra byte.
        /// </summary>
        private AHD61700Instruction DecodePST()
        {
            CheckLength(2);
            if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
            {
                CheckLength(3);
                return HD61700InstructionPST.CreateItem(curAddr, ReadBytes(3));
            }
            else
                return HD61700InstructionPST.CreateItem(curAddr, ReadBytes(2));
        }

        /// <summary>
        /// Opcode 0xD4 is always 3 bytes; 0x14 and 0x94 are 3 or 2 depending on IsWithJR.
        /// </summary>
        private AHD61700Instruction DecodePFL()
        {
            CheckLength(2);

            if (FirstCode >= 0xD0)
                return HD61700InstructionSetPortFlag.CreateItem(curAddr, ReadBytes(3));

            else if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                return HD61700InstructionSetPortFlag.CreateItem(curAddr, ReadBytes(3));
            else
                return HD61700InstructionSetPortFlag.CreateItem(curAddr, ReadBytes(2));
        }


        /// <summary>
        /// Two tests on the second byte set the length. IsExRegister true gives 2 bytes, plus 1 if
        /// IsWithJR. Otherwise the base is 3 bytes, plus 1 if IsWithJR, for a maximum of 4. Each
        /// CheckLength matches the count about to be read.
        /// </summary>
        private AHD61700Instruction DecodeRegBracketReg()
        {
            CheckLength(2);
            if (HD61700DecodeUtils.IsExRegister(this.SecondCode))
            {
                if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                {
                    CheckLength(3);
                    return HD61700InstructionRegBracketReg.CreateItem(curAddr, ReadBytes(3));
                }
                else
                {
                    return HD61700InstructionRegBracketReg.CreateItem(curAddr, ReadBytes(2));
                }
            }
            else
            {
                CheckLength(3);
                if (HD61700DecodeUtils.IsWithJR(this.SecondCode))
                {
                    CheckLength(4);
                    return HD61700InstructionRegBracketReg.CreateItem(curAddr, ReadBytes(4));
                }
                else
                {
                    return HD61700InstructionRegBracketReg.CreateItem(curAddr, ReadBytes(3));
                }
            }
        }

        /// <summary>
        /// The first byte's top two bits pick the family. For 0xC0 to 0xCF the base is 3 bytes, or
        /// 4 when the second byte is 0x80 or above. For 0x00 to 0x0F and 0x80 to 0x8F, a low-7-bit
        /// value below 0x60 gives a register-with-SIR form of 2 or 3 bytes; otherwise a
        /// register-register form of 3 or 4. For example, 0x02 followed by 0xE1 gives 0xE1 &amp;
        /// 0x7F = 0x61, so a 4-byte register-register instruction.
        /// </summary>
        private AHD61700Instruction DecodeRegReg()
        {
            CheckLength(2);//arg1, arg2
            if ((FirstCode & 0xC0) == 0xC0)
            {
                // Bit 7 of the second byte adds one byte to the length, and the test against 0x60
                // is then made on the low seven bits.
                if (SecondCode < 0x80)
                {
                    CheckLength(3);
                    if (SecondCode < 0x60)
                        return HD61700InstructionRegSIR.CreateItem(curAddr, ReadBytes(3));
                    else
                        return HD61700InstructionRegReg.CreateItem(curAddr, ReadBytes(3));
                }
                else
                {
                    CheckLength(4);
                    if ((SecondCode & 0x7F) < 0x60)
                        return HD61700InstructionRegSIR.CreateItem(curAddr, ReadBytes(4));
                    else
                        return HD61700InstructionRegReg.CreateItem(curAddr, ReadBytes(4));
                }
            }
            else
            {
                if (SecondCode < 0x80)
                {
                    if (SecondCode < 0x60)
                        return HD61700InstructionRegSIR.CreateItem(curAddr, ReadBytes(2));
                    else
                    {
                        CheckLength(3);
                        return HD61700InstructionRegReg.CreateItem(curAddr, ReadBytes(3));
                    }
                }
                else
                {
                    if ((SecondCode & 0x7F) < 0x60)
                    {
                        CheckLength(3);
                        return HD61700InstructionRegSIR.CreateItem(curAddr, ReadBytes(3));
                    }
                    else
                    {
                        CheckLength(4);
                        return HD61700InstructionRegReg.CreateItem(curAddr, ReadBytes(4));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the concrete call type, which results still accepts as an AHD61700Instruction.
        /// The call is 3 bytes and is resolved through the label table.
        /// </summary>
        private HD61700InstructionCall DecodeCall()
        {
            return HD61700InstructionCall.CreateItem(curAddr, ReadBytes(3), this.tblROMAddr);
        }
    }
}
