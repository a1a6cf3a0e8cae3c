/*
 * Abstract base for one decoded HD61700 instruction. It holds the instruction's address, its raw
 * bytes and a type tag, and builds a text line from virtual members that subclasses override. A
 * subclass constructor passes the type, then must call SetAddrAndData before any byte accessor
 * works. ToFullDesc joins the mnemonic, the operands, an optional multibyte size and an optional
 * JR target. Each part is read through a NoError wrapper, so one failing part shows a marker and
 * the rest of the line still prints.
 */
using HD61700.Disassembler.Operand;
using System;
using System.Diagnostics;
using System.Text;
using System.Xml.Serialization;

namespace HD61700.Disassembler.Instruction {
    [Serializable]
    public abstract class AHD61700Instruction {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint addr;

        public byte OpCode => Data[0];
        /// <summary>
        /// SecondByte and ThirdByte throw IndexOutOfRangeException on instructions shorter than two
        /// or three bytes.
        /// </summary>
        public byte SecondByte => Data[1];
        public byte ThirdByte => Data[2];
        /// <summary>
        /// For a one-byte instruction this is the same byte as OpCode.
        /// </summary>
        public byte LastByte => Data[Data.Length - 1];

        public uint Address => addr;
        public byte[] Data => data;
        /// <summary>
        /// Data has no setter, so this read-write twin lets XmlSerializer restore the bytes; it
        /// sets the same array with no length check.
        /// </summary>
        [XmlElement("Data")]
        public byte[] DataSerialize {
            get => data;
            set => data = value;
        }

        /// <summary>
        /// Counts every byte of the instruction, so it is zero only until SetAddrAndData runs.
        /// </summary>
        public int Length => Data.Length;
        public HD61700InstructionType Type => type;

        /// <summary>
        /// Each NoError property catches the exception and substitutes a marker, so one bad field
        /// does not spoil the whole description.
        /// </summary>
        public string ToNimonicNoError {
            get {
                try {
                    return ToNimonic;
                } catch {
                    return "???";
                }
            }
        }
        public string Operand1ToDescNoError {
            get {
                try {
                    return Operand1.ToDesc;
                } catch (Exception) {
                    return "Err!";
                }
            }
        }
        public string Operand2ToDescNoError {
            get {
                try {
                    return Operand2.ToDesc;
                } catch (Exception) {
                    return "Err!";
                }
            }
        }
        public string MultibyteSizeNoError {
            get {
                try {
                    return string.Format("({0})", MultibyteSize);
                } catch (Exception) {
                    return "(?)";
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HD61700InstructionType type = HD61700InstructionType.Unknown;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] data = new byte[0];


        /// <summary>
        /// Sets only the type, so Data stays empty until the subclass supplies the bytes.
        /// </summary>
        protected AHD61700Instruction(HD61700InstructionType type) {
            this.type = type;
        }

        /// <summary>
        /// Both checks keep Data non-empty, so OpCode and LastByte never index an empty array once
        /// this has run; until then Data is empty and they throw.
        /// </summary>
        protected void SetAddrAndData(uint addr, byte[] data) {
            if (data == null)
                throw new ArgumentException("data is NULL!");
            if (data.Length == 0)
                throw new ArgumentException("data length is 0!");
            this.addr = addr;
            this.data = data;
        }

        /// <summary>
        /// デコードした際の命令のフル説明
        /// </summary>
        public virtual string ToFullDesc {
            get {
                try {
                    StringBuilder res = new StringBuilder();
                    // The operand count picks the layout: for example, "MNEMONIC A" for one
                    // operand and "MNEMONIC A,B" for two.
                    switch (OperandNumType) {
                    case HD61700OperandNumsType.None:
                        res.Append(ToNimonicNoError);
                        break;
                    case HD61700OperandNumsType.One:
                        res.Append(string.Format("{0} {1}", ToNimonicNoError, Operand1ToDescNoError));
                        break;
                    case HD61700OperandNumsType.Two:
                        res.Append(string.Format("{0} {1},{2}", ToNimonicNoError, Operand1ToDescNoError, Operand2ToDescNoError));
                        break;
                    default:
                        // The outer catch turns this into "Error!(...)", so an unexpected count
                        // never escapes the getter.
                        throw new NotSupportedException("OperandNumType=" + OperandNumType);
                    }
                    if (IsMultibyte)
                        res.Append(MultibyteSizeNoError);
                    if (WithJR)
                        res.Append(string.Format(" , JR &H{0:X4}", HD61700DecodeUtils.AddressMask((uint)(Address + JRDistance + (Data.Length) - 1))));
                    return res.ToString();
                } catch (Exception ex) {
                    return "Error!(" + ex.Message + ")";
                }
            }
        }

        /// <summary>
        /// Defaults to an empty string, so a subclass that adds no information shows nothing.
        /// </summary>
        public virtual string Information => "";

        /// <summary>
        /// These defaults describe a plain instruction with no operands, no JR and no multibyte
        /// size. Subclasses override only the members they need.
        /// </summary>
        public virtual HD61700OperandNumsType OperandNumType => HD61700OperandNumsType.None;
        public virtual bool WithJR => false;
        public virtual int JRDistance => 0;
        public virtual bool IsMultibyte => false;
        public virtual int MultibyteSize => 0;
        public virtual string ToNimonic => "???";
        public virtual AHD61700Operand Operand1 => HD61700OperandUnknown.CreateItem();
        public virtual AHD61700Operand Operand2 => HD61700OperandUnknown.CreateItem();
    }
}
