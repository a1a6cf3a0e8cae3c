/*
 * Command-line example that reads a binary, decodes it from a hex start address and sends one line
 * per instruction to Log, which feeds both the console and a LogCtl window. Entries that could not
 * be decoded go out as errors together with their reason. Any failure while reading or decoding
 * becomes a single error entry. The window opens only after decoding ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HD61700.Disassembler;
using HD61700.Disassembler.Instruction;
using TELRITRO.Core;
using TELRITRO.Core.Forms;

namespace DisassembleLog
{
    /// <summary>
    /// HD61700のバイナリを逆アセンブルし、その結果をLogCtlのウィンドウとコンソールに出力します。<br/>
    /// 使い方: DisassembleLog.exe FILE ADDR [rom]　（ADDRは16進、romで内蔵ROMのイメージ）
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Every text raised through NotifyOutText is also written to the console.
            Log.NotifyOutText += Console.WriteLine;

            var form = new Form { Text = "HD61700 Disassembler", Width = 800, Height = 400 };
            form.Controls.Add(new LogCtl { Dock = DockStyle.Fill });
            // The entries wait in Log's queue until the control's thread shows them.
            Disassemble(args);
            Application.Run(form);
        }

        static void Disassemble(string[] args)
        {
            if (args.Length < 2)
            {
                Log.Err("使い方: DisassembleLog.exe FILE ADDR [rom]");
                return;
            }
            try
            {
                // For example "prog.bin 1000 rom" starts at 0x1000 and reads 16-bit words. A third
                // argument other than "rom" means plain bytes. A non-hex address throws and is
                // caught below.
                var setting = new HD61700DisassembleSetting
                {
                    address = Convert.ToUInt32(args[1], 16),
                    IsInternalRom = args.Length > 2 && args[2] == "rom",
                };
                var bytes = File.ReadAllBytes(args[0]);
                foreach (var i in HD61700Decode.BytesToOpcode(bytes, setting, null).GetEnumerator)
                {
                    // The address is given as four hex digits, then the bytes dash-separated and
                    // padded to 12 characters, then the text, e.g. "&H1000  77-34-12     CAL
                    // &H1234".
                    var line = string.Format("&H{0:X4}  {1,-12} {2}", i.Address, BitConverter.ToString(i.Data), i.ToFullDesc);
                    if (i is HD61700InstructionUnkown)
                        Log.Err(line + "  " + i.Information);
                    else
                        Log.Msg(line);
                }
            }
            catch (Exception ex)
            {
                // A bad address or a file that can't be read.
                Log.Err("逆アセンブルできません", args[0], ex);
            }
        }
    }
}
