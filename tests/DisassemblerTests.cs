/*
 * Tests for the HD61700 decoder. Each test feeds hex byte strings through BytesToOpcode and
 * compares every entry's address, bytes, kind and printed text. The cases cover one example per
 * instruction family decoded back to back, the internal-ROM word layout, label substitution and
 * the overload that takes a setting object. They also cover how truncated or refused input turns
 * into Unknown entries, and the length each opcode and second-byte pattern takes.
 */
using System;
using System.Linq;
using HD61700.Disassembler;
using HD61700.Disassembler.Instruction;
using HD61700.Disassembler.MemoryReader;
using HD61700.Disassembler.Miscellaneous;
using HD61700.Disassembler.Table;
using Xunit;

namespace Tests
{
    public class DisassemblerTests
    {
        /// <summary>
        /// Splits on spaces, ignoring repeats, and reads each token as a hex byte, e.g. "D1 05"
        /// gives {0xD1, 0x05}; a token that is not hex throws FormatException.
        /// </summary>
        internal static byte[] Hex(string s)
        {
            return s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Convert.ToByte(x, 16)).ToArray();
        }

        /// <summary>
        /// Materialises the whole decoded sequence so tests can index the entries; rom selects the
        /// internal-ROM reader, and a null tbl means addresses print as hex.
        /// </summary>
        static AHD61700Instruction[] Decode(uint addr, string hex, bool rom = false, AddressLabelTable tbl = null)
        {
            return HD61700Decode.BytesToOpcode(addr, Hex(hex), rom, tbl).GetEnumerator.ToArray();
        }

        [Fact]
        public void EveryDispatchedFamilyDecodesWithItsClassMnemonicAndOperands()
        {
            // Each tuple holds the raw bytes, the expected kind and the expected full text; a null
            // text marks the relative jump, whose target depends on where it lands.
            var cases = new[]
            {
                Tuple.Create("77 34 12", HD61700InstructionType.Call, "CAL &H1234"),
                Tuple.Create("70 34 12", HD61700InstructionType.Call, "CAL Z,&H1234"),
                Tuple.Create("02 65 03", HD61700InstructionType.RegReg, "LD $5,$3"),
                Tuple.Create("02 25", HD61700InstructionType.RegSIR, "LD $5,$SY"),
                Tuple.Create("C2 65 E3", HD61700InstructionType.RegReg, "LDM $5,$3(8)"),
                Tuple.Create("11 25", HD61700InstructionType.RegBracketReg, "LD $5,($SY)"),
                Tuple.Create("90 65 03", HD61700InstructionType.RegBracketReg, "STW $5,($3)"),
                Tuple.Create("12 05", HD61700InstructionType.StoreLCD, "STL $5"),
                Tuple.Create("13 05", HD61700InstructionType.LoadLCD, "LDL $5"),
                Tuple.Create("14 45", HD61700InstructionType.SetPortFlag, "PFL $5"),
                Tuple.Create("15 25", HD61700InstructionType.SetSIR, "PSR SY,$5"),
                Tuple.Create("16 25", HD61700InstructionType.PST, "PST PD,$5"),
                Tuple.Create("18 05", HD61700InstructionType.BitConvert, "ROD $5"),
                Tuple.Create("1A 45", HD61700InstructionType.Bit4Convert, "BYD $5"),
                Tuple.Create("1B 05", HD61700InstructionType.ByteCheckConvert, "CMP $5"),
                Tuple.Create("1C 45", HD61700InstructionType.PortFlagConvert, "GFL $5"),
                Tuple.Create("1D 25", HD61700InstructionType.GetSIR, "GSR SY,$5"),
                Tuple.Create("1F 05", HD61700InstructionType.GST, "GST IA,$5"),
                Tuple.Create("20 85", HD61700InstructionType.StoreReg16OffsetReg, "ST $5,(IX-$SX)"),
                Tuple.Create("26 05", HD61700InstructionType.Stack, "PHS $5"),
                Tuple.Create("29 65 03", HD61700InstructionType.LoadReg16OffsetReg, "LD $5,(IZ+$3)"),
                Tuple.Create("37 34 12", HD61700InstructionType.Jump, "JP &H1234"),
                Tuple.Create("3C 05", HD61700InstructionType.CalcReg16OfsRegToReg, "AD (IX+$SX),$5"),
                Tuple.Create("42 05 7F", HD61700InstructionType.RegConst8, "LD $5,&H7F"),
                Tuple.Create("50 20 7F", HD61700InstructionType.StoreConstToBracketSIR, "ST &H7F,($SY)"),
                Tuple.Create("51 05 7F", HD61700InstructionType.StoreConst8ToReg, "ST &H7F,$5"),
                Tuple.Create("52 7F", HD61700InstructionType.StoreLCDConst8, "STL &H7F"),
                Tuple.Create("54 40 12", HD61700InstructionType.SetPortFlagConst8, "PFL &H12"),
                Tuple.Create("55 A3", HD61700InstructionType.StoreConst5ToSIR, "PSR SY,&H03"),
                Tuple.Create("56 20 7F", HD61700InstructionType.PSTConst8, "PST PD,&H7F"),
                Tuple.Create("58 07", HD61700InstructionType.BlockTransferConst8, "BUPS &H07"),
                Tuple.Create("5C 07", HD61700InstructionType.SearchConst8, "SUP &H07"),
                Tuple.Create("60 05 10", HD61700InstructionType.StoreRegToReg16OfsConst8, "ST $5,(IX+&H10)"),
                Tuple.Create("7D 85 10", HD61700InstructionType.CalcReg16OfsConstToReg, "AD (IZ-&H10),$5"),
                Tuple.Create("96 25", HD61700InstructionType.PRE, "PRE IY,$5"),
                Tuple.Create("9E 25", HD61700InstructionType.GRE, "GRE IY,$5"),
                Tuple.Create("B7 10", HD61700InstructionType.RelativeJump, null as string),
                Tuple.Create("D0 20 34 12", HD61700InstructionType.StoreConst16ToBracetSIR, "STW &H1234,($SY)"),
                Tuple.Create("D1 05 34 12", HD61700InstructionType.StoreConst16ToReg, "LDW $5,&H1234"),
                Tuple.Create("D6 20 34 12", HD61700InstructionType.StoreConst16ToWordReg, "PRE IY,&H1234"),
                Tuple.Create("D8", HD61700InstructionType.BlockTransfer, "BUP"),
                Tuple.Create("DC 05", HD61700InstructionType.SearchReg, "SUP $5"),
                Tuple.Create("DF 05", HD61700InstructionType.JumpMainRegister, "JP ($5)"),
                Tuple.Create("F7", HD61700InstructionType.Return, "RTN"),
                Tuple.Create("F1", HD61700InstructionType.Return, "RTN NC"),
                Tuple.Create("F8", HD61700InstructionType.SingeCodeInstruction, "NOP"),
            };
            // All cases are joined into one stream, so each entry must consume exactly its own
            // bytes; one wrong length would shift every later entry and fail all the checks after
            // it.
            var res = Decode(0x1000, string.Join(" ", cases.Select(c => c.Item1)));

            Assert.Equal(cases.Length, res.Length);
            uint addr = 0x1000;
            for (int i = 0; i < cases.Length; i++)
            {
                // addr is the expected address, found by summing the decoded lengths from 0x1000.
                Assert.Equal(addr, res[i].Address);
                Assert.Equal(Hex(cases[i].Item1), res[i].Data);
                Assert.Equal(cases[i].Item2, res[i].Type);
                // The relative jump's target depends on where it lands: address + 16 + 1.
                var desc = cases[i].Item3 ?? string.Format("JR &H{0:X4}", addr + 0x11);
                Assert.Equal(desc, res[i].ToFullDesc);
                // The mnemonic is the text up to the first space, e.g. "CAL" from "CAL Z,&H1234".
                Assert.Equal(desc.Split(' ')[0], res[i].ToNimonic);
                addr += (uint)res[i].Length;
            }
            // The multibyte size and the jump target are part of the full text.
            Assert.Equal("ROD $5 , JR &H0012", Decode(0, "18 85 10")[0].ToFullDesc);
            // A two-byte relative jump gives the same target as its operand.
            Assert.Equal(0x0FF1, ((HD61700InstructionRelativeJump)Decode(0x1000, "B7 90")[0]).DestAddr);
        }

        [Fact]
        public void InternalRomTakesOneWordPerAddressAndUsesEachWordOnce()
        {
            // The words are F8 F9, 51 01, 23 FF and F8 00 at 0x100 to 0x103. NOP takes F8 and its
            // word's F9 is dropped. ST takes 51 01 and then 23, leaving FF unused, so the next NOP
            // starts at the next word, 0x103.
            var res = Decode(0x0100, "F8 F9 51 01 23 FF F8 00", true);

            Assert.Equal(new uint[] { 0x0100, 0x0101, 0x0103 }, res.Select(r => r.Address));
            Assert.Equal(new[] { "NOP", "ST &H23,$1", "NOP" }, res.Select(r => r.ToFullDesc));
            Assert.Equal(Hex("51 01 23"), res[1].Data);
            // What remains is every byte of every remaining word.
            Assert.Equal(Hex("51 01 23 FF"), HD61700InternalROMReader.Create(0x0100, Hex("51 01 23 FF")).ReadRemainCodes());
        }

        [Fact]
        public void LabelsReplaceAddressesThatHaveOne()
        {
            var tbl = new AddressLabelTable();
            tbl[0x1234] = AddressLabel.CreateItem("SUB");
            tbl[0x0FF1] = AddressLabel.CreateItem("BACK");

            // The jump "B7 90" at 0x1000 targets 0x0FF1, which is labelled BACK, and the next five
            // name 0x1234, which is labelled SUB. The last one, "37 00 20", jumps to 0x2000, which
            // has no label, so it stays in hex.
            var res = Decode(0x1000, "B7 90 77 34 12 31 34 12 D1 05 34 12 D0 20 34 12 D6 20 34 12 37 00 20", false, tbl);

            Assert.Equal(new[] { "JR #BACK", "CAL #SUB", "JP NC,#SUB", "LDW $5,#SUB", "STW #SUB,($SY)", "PRE IY,#SUB", "JP &H2000" },
                res.Select(r => r.ToFullDesc));
            // An address without a label reads as null rather than throwing.
            Assert.Null(tbl[0x2000]);
        }

        [Fact]
        public void SettingGivesStartAddressAndImageKind()
        {
            var set = new HD61700DisassembleSetting { address = 0x2000, IsInternalRom = true };

            // The setting gives start address 0x2000 and the ROM layout, so the two words "F8 00"
            // give NOPs at consecutive addresses 0x2000 and 0x2001.
            var res = HD61700Decode.BytesToOpcode(Hex("F8 00 F8 00"), set, null).GetEnumerator.ToArray();

            Assert.Equal(new uint[] { 0x2000, 0x2001 }, res.Select(r => r.Address));
            Assert.All(res, r => Assert.Equal("NOP", r.ToFullDesc));
        }

        [Fact]
        public void BadInputBecomesUnknownEntriesWithoutThrowing()
        {
            // Runs past the end: the rest becomes one entry and decoding stops.
            var cut = Decode(0, "F8 D1 05");
            // NOP takes address 0, and the four-byte LDW at address 1 has only two bytes left, so
            // those two become one Unknown entry.
            Assert.Equal(2, cut.Length);
            Assert.IsType<HD61700InstructionUnkown>(cut[1]);
            Assert.Equal(1u, cut[1].Address);
            Assert.Equal(Hex("D1 05"), cut[1].Data);
            Assert.StartsWith("Error!: ", cut[1].Information);
            // The Unknown text is "Unknown!: " followed by the dash-separated bytes, while
            // Information carries the error text.
            Assert.Equal("Unknown!: D1-05", cut[1].ToFullDesc);

            // Fails after its bytes were read: one entry for those bytes, then decoding goes on.
            var bad = Decode(0, "5B 85 F8");
            // 5B is a fixed two-byte form and 0x85 sets the jump flag, so both bytes become
            // Unknown, and decoding resumes at F8 as a NOP.
            Assert.Equal(new[] { "Unknown!: 5B-85", "NOP" }, bad.Select(r => r.ToFullDesc));
            Assert.StartsWith("Error!: ", bad[0].Information);

            // A truncated internal ROM keeps its remaining bytes.
            var rom = Decode(0x10, "D1 01", true);
            Assert.IsType<HD61700InstructionUnkown>(Assert.Single(rom));
            Assert.Equal(Hex("D1 01"), rom[0].Data);
        }

        [Fact]
        public void OtherDataPrintsAsDb()
        {
            // Built directly rather than decoded; the bytes print after "DB" in the data-array
            // form.
            var db = HD61700OtherData.CreateItem(0x10, Hex("12 AB"));

            Assert.Equal("DB &H12,&HAB", db.ToFullDesc);
            Assert.Equal(HD61700InstructionType.Data, db.Type);
        }

        /// <summary>
        /// Each case gives the first two bytes and the expected length. Bit 7 of the second byte
        /// adds a jump byte: "C0 65" is 3 and "C0 85" is 4. With bits 5-6 both set the byte names a
        /// main register and another byte follows: "00 20" (SY) is 2, "00 70" is 3, and "00 E5"
        /// adds the jump byte as well, making 4.
        /// </summary>
        [Theory]
        [InlineData("C0 85", 4)]
        [InlineData("C0 65", 3)]
        [InlineData("00 70", 3)]
        [InlineData("00 20", 2)]
        [InlineData("00 A0", 3)]
        [InlineData("00 E5", 4)]
        [InlineData("10 25", 2)]
        [InlineData("10 A5", 3)]
        [InlineData("10 65", 3)]
        [InlineData("10 E5", 4)]
        [InlineData("38 65", 3)]
        [InlineData("38 20", 2)]
        [InlineData("28 60", 3)]
        [InlineData("28 40", 2)]
        [InlineData("E8 00", 3)]
        [InlineData("66 05", 3)]
        [InlineData("26 05", 2)]
        [InlineData("EE 05", 3)]
        [InlineData("5E 05", 2)]
        [InlineData("1E 85", 3)]
        [InlineData("DB 05", 3)]
        [InlineData("5B 05", 2)]
        [InlineData("1B 85", 3)]
        [InlineData("DA 05", 3)]
        [InlineData("5A 05", 2)]
        [InlineData("53 05", 2)]
        [InlineData("D3 05", 3)]
        [InlineData("13 85", 3)]
        [InlineData("D5 05", 3)]
        [InlineData("95 85", 3)]
        [InlineData("D2 05", 3)]
        [InlineData("D4 05", 3)]
        [InlineData("1C 85", 3)]
        [InlineData("1D 85", 3)]
        [InlineData("40 85", 4)]
        [InlineData("CA 05", 3)]
        [InlineData("96 85", 3)]
        [InlineData("17 05", 2)]
        public void LengthRulesOfTheDecoder(string head, int length)
        {
            // The zeros cover the longest operands and the trailing NOPs absorb whatever follows;
            // only the first entry is checked.
            var res = Decode(0, head + " 00 00 00 F8 F8 F8 F8");

            Assert.Equal(length, res[0].Length);
            Assert.IsNotType<HD61700InstructionUnkown>(res[0]);
        }

        /// <summary>
        /// In each case the second byte has bit 7 set, which these two-byte forms refuse; the entry
        /// keeps just those two bytes, and the 00 after them decodes on its own.
        /// </summary>
        [Theory]
        [InlineData("53 85 00")]
        [InlineData("5A 85 00")]
        [InlineData("5B 85 00")]
        [InlineData("5E 85 00")]
        [InlineData("5F 85 00")]
        public void FixedTwoByteFormsRefuseAJumpFlag(string hex)
        {
            var res = Decode(0, hex);

            Assert.IsType<HD61700InstructionUnkown>(res[0]);
            Assert.Equal(2, res[0].Length);
        }

        [Fact]
        public void OperandTexts()
        {
            // "17 65": opcode bit 0 picks the 0x100 group and 0x60 picks TM. The flag comes from
            // the opcode's low three bits: 5 is C, 6 is LNZ. The 0xFF offset stays "&HFF" under
            // Plus. "55 60" has bits 5-6 both set, which names no SIR, hence "SIR?", and its low
            // five bits give &H00.
            var res = Decode(0, "17 65 97 05 35 34 12 36 34 12 7A 05 FF 11 65 1F 55 60 D6 60 34 12");

            Assert.Equal(new[]
            {
                "PST TM,$5", "PRE SS,$5", "JP C,&H1234", "JP LNZ,&H1234", "SBC (IX+&HFF),$5",
                "LD $5,($31)", "PSR SIR?,&H00", "PRE US,&H1234",
            }, res.Select(r => r.ToFullDesc));
        }

        [Fact]
        public void ByteCheckConvertPrintsUnknownFormAsQuestionMarks()
        {
            // With the same opcode, 0x05 prints "CMP $5", but 0x25 selects a form with no
            // mnemonic, printed as "???".
            Assert.Equal("??? $5", Decode(0, "1B 25")[0].ToFullDesc);
        }

        [Fact]
        public void RegConst8MultibyteSizeComesFromTheThirdByte()
        {
            // 0x85 sets the jump flag, so byte 0x10 at address 3 targets 3 + 16 = &H0013. Third
            // byte 0xE3: bits 5-7 give 7 + 1 = 8 and the low bits give 3. 0x01 has bits 5-7 clear,
            // so the size is 1.
            Assert.Equal("ADBM $5,&H03(8) , JR &H0013", Decode(0, "CA 85 E3 10")[0].ToFullDesc);
            Assert.Equal("SBBM $5,&H01(1)", Decode(0, "CB 05 01")[0].ToFullDesc);
        }
    }
}
