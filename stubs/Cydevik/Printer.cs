// Stand-in for the printer SDK class Cydevik.Printer.Printer (not shipped), compiled into
// Pelbevik.TELVINIA: only the members Printer.cs calls. It prints onto "paper": the text file
// named by STUB_PRINTER_PAPER, else printer-paper.txt in the temporary folder. Text goes on as
// given (after its options in brackets, where it has any), a barcode as one line naming its type,
// data, height, width and alignment, a bitmap as a line with the file's name, size and options, a
// settings change as a line in brackets; nothing prints on a closed printer.
using System;
using System.IO;

namespace Cydevik.Printer
{
    public class Printer
    {
        public const uint SUCCESS = 0;
        public const uint ERROR_NOT_OPENED = 201;

        bool opened;

        public static string Paper
        {
            get { return Environment.GetEnvironmentVariable("STUB_PRINTER_PAPER") ?? Path.Combine(Path.GetTempPath(), "printer-paper.txt"); }
        }

        bool Print(string text)
        {
            if (!opened)
                return false;
            File.AppendAllText(Paper, text);
            return true;
        }

        public bool Open(int reserved)
        {
            opened = true;
            return true;
        }

        public bool Close()
        {
            bool was = opened;
            opened = false;
            return was;
        }

        public bool SetDensity(uint density) { return Print("[density " + density + "]\n"); }
        public bool SetLineSpacing(byte dots) { return Print("[line spacing " + dots + "]\n"); }
        public bool RegisterFontFromSet(uint charSet, uint fontType) { return Print("[character set " + charSet + ", font " + fontType + "]\n"); }
        public bool RegisterFontType(uint fontType) { return Print("[font " + fontType + "]\n"); }
        public bool PrintText(string text, uint option) { return Print((option != 0 ? "[option 0x" + option.ToString("X2") + "]" : "") + text); }

        public bool PrintBarcode(string data, uint height, uint width, uint system, uint align)
        {
            return Print("[barcode 0x" + system.ToString("X2") + " " + data + " height " + height + " width " + width + " align 0x" + align.ToString("X2") + "]");
        }

        public bool PrintBitmap(string fileName, uint option)
        {
            if (!opened || !File.Exists(fileName))
                return false;
            return Print("[bitmap " + fileName + " " + new FileInfo(fileName).Length + " bytes option 0x" + option.ToString("X2") + "]\n");
        }

        public uint WaitUntilPrintEnd()
        {
            return opened ? SUCCESS : ERROR_NOT_OPENED;
        }

        public uint FeedUntilMark()
        {
            return Print("[feed to mark]\n") ? SUCCESS : ERROR_NOT_OPENED;
        }
    }
}
