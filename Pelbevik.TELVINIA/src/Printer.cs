using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Threading;

namespace Pelbevik.TELVINIA
{
    /// <summary>
    /// Pelbevik CE 프린터 라이브러리 래퍼입니다.
    /// </summary>
    public class Printer : System.ComponentModel.Component
    {
        #region class public enum

        /// <summary>
        /// 프린터의 밀도를 나타냅니다.
        /// </summary>
        public enum Densities
        {
            /// <summary>
            /// 60%
            /// </summary>
            Percent60 = 0,
            /// <summary>
            /// 70%
            /// </summary>
            Percent70 = 1,
            /// <summary>
            /// 80%
            /// </summary>
            Percent80 = 2,
            /// <summary>
            /// 90%
            /// </summary>
            Percent90 = 3,
            /// <summary>
            /// 100%
            /// </summary>
            Percent100 = 4,
            /// <summary>
            /// 110%
            /// </summary>
            Percent110 = 5,
            /// <summary>
            /// 120%
            /// </summary>
            Percent120 = 6,
            /// <summary>
            /// 130%
            /// </summary>
            Percent130 = 7,
            /// <summary>
            /// 140%
            /// </summary>
            Percent140 = 8
        }
        /// <summary>
        /// Bitmap 인쇄시 지정할 수 있는 모드입니다.
        /// </summary>
        public enum BitmapSize
        {
            /// <summary>
            /// 기본
            /// </summary>
            Normal = 0,
            /// <summary>
            /// 세로방향 2배 확대
            /// </summary>
            Double_Height = 0x01,
            /// <summary>
            /// 가로방향 2배 확대
            /// </summary>
            Double_Width = 0x02,
            /// <summary>
            /// 가로, 세로방향 모두 2배 확대
            /// </summary>
            Double = 0x03
        }
        /// <summary>
        /// 폰트셋 지정
        /// </summary>
        public enum CharSet
        {
            /// <summary>
            /// 영문
            /// </summary>
            ASCII = 0,
            /// <summary>
            /// 한글
            /// </summary>
            HANGUL = 1,
            /// <summary>
            /// 심볼
            /// </summary>
            SYMBOL = 2
        }
        /// <summary>
        /// 폰트 지정
        /// </summary>
        public enum FontTypes
        {
            /// <summary>
            /// A형(7x16)
            /// </summary>
            FontType_42 = 0,
            /// <summary>
            /// B형(8x16)
            /// </summary>
            FontType_40 = 1,
            /// <summary>
            /// C형(12x24)
            /// </summary>
            FontType_32 = 2
        }
        /// <summary>
        /// 텍스트 정렬 방법을 선택할 수 있습니다.
        /// </summary>
        public enum Options
        {
            /// <summary>
            /// 기본 설정
            /// </summary>
            DEFAULT = 0x00,
            /// <summary>
            /// 굵게(진하게)
            /// </summary>
            EMPHASIZE = 0x01,
            /// <summary>
            /// 중앙 정렬
            /// </summary>
            CENTERALIGN = 0x02,
            /// <summary>
            /// 우측 정렬
            /// </summary>
            RIGHTALIGN = 0x04,
            /// <summary>
            /// 밑줄
            /// </summary>
            UNDERLINE = 0x20,
            /// <summary>
            /// 세로방향 2배 확대
            /// </summary>
            DOUBLEHEIGHT = 0x10,
            /// <summary>
            /// 가로방향 2배 확대
            /// </summary>
            DOUBLEWIDTH = 0x08,
            /// <summary>
            /// 가로, 세로방향 모두 2배 확대
            /// </summary>
            DOUBLESIZE = 0x18
        }
        /// <summary>
        /// 바코드 정렬 텍스트 정렬 방법을 선택할 수 있습니다.
        /// </summary>
        public enum BarcodeAlign
        {
            /// <summary>
            /// 좌측 정렬
            /// </summary>
            Left = 0x00,
            /// <summary>
            /// 중앙 정렬
            /// </summary>
            Center = 0x02,
            /// <summary>
            /// 오른쪽 정렬
            /// </summary>
            Right = 0x04
        }
        /// <summary>
        /// 바코드 종류를 선택할 수 있습니다.
        /// </summary>
        public enum BarcodeType
        {
            /// <summary>
            /// UPC-A
            /// </summary>
            UPCA = 0x41,
            /// <summary>
            /// JAN-13(EAN)
            /// </summary>
            JAN13 = 0x43,
            /// <summary>
            /// JAN-8
            /// </summary>
            JAN8 = 0x44,
            /// <summary>
            /// Code39
            /// </summary>
            CODE39 = 0x45,
            /// <summary>
            /// ITF
            /// </summary>
            ITF = 0x46,
            /// <summary>
            /// CODABAR(NW-7)
            /// </summary>
            CODABAR = 0x47,
            /// <summary>
            /// CODE93
            /// </summary>
            CODE93 = 0x48,
            /// <summary>
            /// 	CODE128
            /// </summary>
            CODE128 = 0x49
        }
        /// <summary>
        /// 바코드의 선 넓이를 선택할 수 있습니다.
        /// </summary>
        public enum BarcodeWidth
        {
            /// <summary>
            /// 가장 좁게
            /// </summary>
            Thin = 2,
            /// <summary>
            /// 보다 좁게
            /// </summary>
            Normal = 3,
            /// <summary>
            /// 보다 넓게
            /// </summary>
            Thick = 4,
            /// <summary>
            /// 더 넓게
            /// </summary>
            MoreThick = 5,
            /// <summary>
            /// 가장 넓게
            /// </summary>
            MostThick = 6
        }
        #endregion

        #region struct

        struct BITMAPFILEHEADER
        {
            public UInt16 bfType;
            public UInt32 bfSize;
            public UInt16 bfReserved1;
            public UInt16 bfReserved2;
            public UInt32 bfOffBits;
        }

        struct BITMAPINFOHEADER
        {
            public UInt32 biSize;
            public int biWidth;
            public int biHeight;
            public UInt16 biPlanes;
            public UInt16 biBitCount;
            public UInt32 biCompression;
            public UInt32 biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public UInt32 biClrUsed;
            public UInt32 biClrImportant;
        }
        #endregion

        #region const

        // To convert the image into a Device Independant Bitmap
        private const int XPelsPerMeter = 0xec4; // ~96dpi
        private const int YPelsPerMeter = 0xec4;

        private const int GPTR = 0x0040;
        private const int SRCCOPY = 0xCC0020;

        private const string BitmapFile = "\\Temp\\TempPrint.bmp";

        /// <summary>
        /// No error.
        /// </summary>
        public const uint SUCCESS = 0x0;
        /// <summary>
        /// The specified printer is invalid.
        /// </summary>
        public const uint ERROR_INVALID_PARAMETER = 87;
        /// <summary>
        /// The specified printer is not opened.
        /// </summary>
        public const uint ERROR_NOT_OPENED = 201;
        /// <summary>
        /// No paper
        /// </summary>
        public const uint ERROR_NOPAPER = 0x1;
        /// <summary>
        /// No blackmark
        /// </summary>
        public const uint ERROR_NOBLACKMARK = 0x2;
        /// <summary>
        /// The printer is overheated.
        /// </summary>
        public const uint ERROR_OVERHEAT = 3;
        /// <summary>
        /// No error.
        /// </summary>
        public const uint ERROR_NONE = 0x0;
        /// <summary>
        /// Unknown.
        /// </summary>
        public const uint ERROR_UNKNOWN = 4;

        #endregion

        #region DLL import
        [DllImport("coredll.dll")]
        static extern IntPtr GetFocus();

        [DllImport("coredll.dll")]
        static extern IntPtr LocalAlloc(UInt32 flags, UInt32 cb);

        [DllImport("coredll.dll")]
        static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("coredll.dll")]
        static extern IntPtr CreateDIBSection(IntPtr hdc, BITMAPINFOHEADER hdr,
            uint colors, ref IntPtr pBits, IntPtr hFile, uint offset);

        [DllImport("coredll.dll")]
        static extern IntPtr CreateDIBSection(IntPtr hdc, IntPtr hdr,
                    uint colors, ref IntPtr pBits, IntPtr hFile, uint offset);

        [DllImport("coredll.dll")]
        static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("coredll.dll")]
        static extern void ReleaseDC(IntPtr hDC);

        [DllImport("coredll.dll")]
        static extern void DeleteDC(IntPtr hDC);

        [DllImport("coredll.dll")]
        static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        [DllImport("coredll.dll")]
        static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("coredll.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObj);

        [DllImport("coredll.dll")]
        static extern void DeleteObject(IntPtr hObj);
        #endregion

        private uint fonttype = (uint)Printer.FontTypes.FontType_42;
        private System.ComponentModel.IContainer components;

        Cydevik.Printer.Printer printer = new Cydevik.Printer.Printer();
        private uint density = (uint)Printer.Densities.Percent90;
        private byte linespacing = 24; // 24 dot
        private uint charset = (uint)Printer.CharSet.HANGUL;

        public Printer()
        {
            InitializeComponent();
        }

        public Printer(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }


        /// <summary>
        /// 프린터의 밀도를 나타냅니다.
        /// </summary>
        [DefaultValue(3)]
        [EditorBrowsable()]
        public Printer.Densities Density
        {
            get { return (Printer.Densities)density; }
            set
            {
                printer.SetDensity(Convert.ToUInt32(value));
                density = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// 프린터 LINE SPACING을 설정합니다.
        /// </summary>
        [DefaultValue(24)]
        [EditorBrowsable()]
        public byte LineSpacing
        {
            get { return linespacing; }
            set
            {
                linespacing = value;
                printer.SetLineSpacing(value);
            }
        }
        /// <summary>
        /// 프린터 CharacterSet을 설정합니다.
        /// </summary>
        [DefaultValue(Printer.CharSet.HANGUL)]
        [EditorBrowsable()]
        public Printer.CharSet CharacterSet
        {
            get { return (Printer.CharSet)charset; }
            set
            {
                charset = Convert.ToUInt32(value);
                printer.RegisterFontFromSet(Convert.ToUInt32(value), fonttype);
            }
        }
        /// <summary>
        /// 프린터 Fonttype을 설정합니다.
        /// </summary>
        [DefaultValue(Printer.FontTypes.FontType_42)]
        [EditorBrowsable()]
        public Printer.FontTypes FontType
        {
            get { return (Printer.FontTypes)fonttype; }
            set
            {
                fonttype = Convert.ToUInt32(value);
                printer.RegisterFontType(Convert.ToUInt32(value));
            }
        }
        /// <summary>
        /// BPC11B 프린터를 닫습니다. 반드시 있어야 합니다.
        /// </summary>
        /// <returns>닫기 성공 여부</returns>
        public Boolean Close()
        {
            if (printer.Close())
                return true;
            return false;
        }
        /// <summary>
        /// 열려 있는지 확인합니다. 현재 Cydevik의 라이브러리에서는 열었는지 확인할 방벌이 없
        /// 습니다. 항상 false를 반환합니다.
        /// </summary>
        /// <returns></returns>
        public Boolean IsOpened()
        {
            return false;
        }
        /// <summary>
        /// BPC11B 프린터를 엽니다. 그리고 기본값으로 설정됩니다.
        /// 반드시 프로그램 시작시 있어야 합니다.
        /// </summary>
        /// <param name="reserved">현재 사용되지 않고 있습니다.0 으로 설정하세요.</param>
        /// <returns>열기 성공 여부</returns>
        public Boolean Open(int reserved)
        {
            bool result = printer.Open(reserved);

            if (result)
            {
                printer.SetDensity(density);
                printer.SetLineSpacing(linespacing);
                printer.RegisterFontFromSet(charset, fonttype);
            }

            return result;
        }
        /// <summary>
        /// 바코드 인쇄
        /// </summary>
        /// <param name="barcode">인쇄할 바코드</param>
        /// <param name="height">바코드 높이(5-255)</param>
        /// <param name="width">바코드 넓이<see cref="Printer.BarcodeWidth"/></param>
        /// <param name="system">Barcode 종류<see cref="Printer.BarcodeType"/></param>
        /// <param name="align">인쇄 정렬 옵션<see cref="Printer.BarcodeAlign"/></param>
        /// <returns>인쇄 성공여부</returns>
        public Boolean PrintBarcode(String barcode, uint height, Printer.BarcodeWidth width, Printer.BarcodeType system, Printer.BarcodeAlign align)
        {
            var result = printer.PrintBarcode(barcode, height, Convert.ToUInt32(width), Convert.ToUInt32(system), Convert.ToUInt32(align));
            PrintNewLine();
            return result;
        }
        /// <summary>
        /// 지정한 파일을 인쇄합니다. 지원하는 파일은 bitmap(*.BMP)뿐입니다. 컬러 비트맵 파일이
        /// 인쇄할때는 흑백으로 인쇄됩니다.
        /// 되도록 사이즈는 585x360정도가 좋습니다.
        /// </summary>
        /// <param name="fileName">인쇄할 파일이름(전체 경로 포함)</param>
        /// <param name="option">인쇄 옵션을 지정합니다.<see cref="Printer.Options"/></param>
        /// <returns>성공 여부</returns>
        public Boolean PrintBitmapFile(String fileName, Printer.Options option)
        {
            return printer.PrintBitmap(fileName, Convert.ToUInt32(option));
        }
        /// <summary>
        /// 종이에 비트맵을 인쇄합니다. 이미지는 흑백으로 변환됩니다. 색상이 있을 경우에는 CCD를
        /// 고려해서 인쇄하세요. 되도록 사이즈는 585x360정도가 좋습니다.
        /// </summary>
        /// <param name="bitmap">인쇄할 비트맵</param>
        /// <param name="option">인쇄 옵션을 지정합니다.<see cref="Printer.Options"/></param>
        /// <returns>인쇄 성공여부</returns>
        public Boolean PrintBitmap(Bitmap bitmap, Printer.Options option)
        {
            if (SaveImageFile(bitmap) == false) return false;

            return printer.PrintBitmap(BitmapFile, Convert.ToUInt32(option));
        }
        /// <summary>
        /// 지정한 Graphic 이미지를 bitmap 파일을 임시로 저장합니다.
        /// </summary>
        /// <param name="bitmap"><see cref="System.Drawing.Image"/></param>
        /// <returns>저장 성공 여부</returns>
        private Boolean SaveImageFile(Bitmap bitmap)
        {
            try
            {
                Graphics graphics = Graphics.FromImage(bitmap);
                IntPtr DC = graphics.GetHdc();
                IntPtr MemDC = CreateCompatibleDC(DC);
                BITMAPINFOHEADER bmi = new BITMAPINFOHEADER();
                bmi.biSize = Convert.ToUInt32(Marshal.SizeOf(bmi));
                bmi.biBitCount = 1;
                bmi.biClrUsed = 0;
                bmi.biClrImportant = 0;
                bmi.biCompression = 0;
                bmi.biHeight = bitmap.Height;
                bmi.biWidth = bitmap.Width;
                bmi.biPlanes = 1;
                int dibSize = (((bmi.biWidth * bmi.biBitCount + 31) & ~31) >> 3) * bmi.biHeight;
                bmi.biSizeImage = Convert.ToUInt32(dibSize);
                bmi.biXPelsPerMeter = XPelsPerMeter;
                bmi.biYPelsPerMeter = YPelsPerMeter;
                IntPtr pDIBits = IntPtr.Zero;
                IntPtr SomeMemAddress = LocalAlloc(GPTR, bmi.biSize + bmi.biSizeImage);
                Marshal.StructureToPtr(bmi, SomeMemAddress, false);
                IntPtr m_hbmpKeep = CreateDIBSection(DC, SomeMemAddress, 1, ref pDIBits,
                    IntPtr.Zero, 0);
                BITMAPINFOHEADER structure = (BITMAPINFOHEADER)Marshal.PtrToStructure(SomeMemAddress, typeof(BITMAPINFOHEADER));
                LocalFree(SomeMemAddress);
                IntPtr objBM = SelectObject(MemDC, m_hbmpKeep);
                BitBlt(MemDC, 0, 0, bmi.biWidth, bmi.biHeight, DC, 0, 0, SRCCOPY);
                byte[] DIBBits = new byte[dibSize];
                Marshal.Copy(pDIBits, DIBBits, 0, dibSize);
                BITMAPFILEHEADER BMPFileHeader = new BITMAPFILEHEADER();
                BMPFileHeader.bfSize = Convert.ToUInt32(dibSize + 54 + 8);
                BMPFileHeader.bfType = 19778; //0x4D42;
                BMPFileHeader.bfOffBits = 14 + 40 + 8;
                int filehdrsize = 14;
                byte[] bitmapFileH = new byte[filehdrsize];
                BitConverter.GetBytes(BMPFileHeader.bfType).CopyTo(bitmapFileH, 0);
                BitConverter.GetBytes(BMPFileHeader.bfSize).CopyTo(bitmapFileH, 2);
                BitConverter.GetBytes(BMPFileHeader.bfOffBits).CopyTo(bitmapFileH, 10);
                byte[] bitmapData = new byte[dibSize + BMPFileHeader.bfOffBits];
                bitmapFileH.CopyTo(bitmapData, 0);
                bitmapFileH = new byte[Marshal.SizeOf(bmi)];
                IntPtr bitmapinfoHeader = LocalAlloc(GPTR, (uint)Marshal.SizeOf(bmi));
                Marshal.StructureToPtr(structure, bitmapinfoHeader, false);
                Marshal.Copy(bitmapinfoHeader, bitmapFileH, 0, Marshal.SizeOf(bmi));
                LocalFree(bitmapinfoHeader);
                byte[] rgbQuad = new byte[3] { 255, 255, 255 };
                bitmapFileH.CopyTo(bitmapData, filehdrsize);
                DIBBits.CopyTo(bitmapData, (int)BMPFileHeader.bfOffBits);
                Buffer.BlockCopy(rgbQuad, 0, bitmapData, 14 + 40 + 4, 3);

                FileStream sw = new FileStream(BitmapFile, FileMode.Create);
                sw.Write(bitmapData, 0, bitmapData.Length);
                sw.Flush();
                sw.Close();

                Thread.Sleep(500);
                bitmapData = null;

                DeleteObject(SelectObject(MemDC, objBM));
                DeleteDC(MemDC);
                ReleaseDC(DC);
                graphics.ReleaseHdc(DC);
                graphics.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 지정한 텍스트를 인쇄합니다. 엔터키는 "\n"으로 입력합니다.
        /// </summary>
        /// <param name="text">인쇄할 텍스트</param>
        /// <param name="option">인쇄 옵션을 지정합니다.<see cref="Printer.Options"/></param>
        /// <returns>인쇄 성공여부</returns>
        public Boolean PrintText(String text, Printer.Options option)
        {
            return printer.PrintText(text, Convert.ToUInt32(option));
        }
        /// <summary>
        /// 지정한 텍스트를 인쇄합니다. 엔터키는 "\n"으로 입력합니다.
        /// </summary>
        /// <param name="Text">인쇄할 텍스트</param>
        /// <param name="option">인쇄 옵션을 지정합니다.<see cref="Printer.Options"/></param>
        /// <returns>인쇄 성공여부</returns>
        public Boolean PrintTextLine(String Text, Printer.Options option)
        {
            return printer.PrintText(Text + "\n", Convert.ToUInt32(option));
        }
        /// <summary>
        /// 줄을 바꿉니다. 인쇄할 문자열 제일 마지막에 "\n"과 동일합니다.
        /// </summary>
        /// <returns>성공여부</returns>
        public Boolean PrintNewLine()
        {
            return printer.PrintText("\n", 0);
        }
        /// <summary>
        /// 인쇄 종료까지 기다립니다.
        /// </summary>
        /// <returns>에러 코드</returns>
        public UInt32 WaitUntilPrintEnd()
        {
            return printer.WaitUntilPrintEnd();
        }
        /// <summary>
        /// Blacklabel이 나올때까지 용지를 전진시킵니다. Blacklabel 영수증 용지가 아니면 의미가 없습니다.
        /// </summary>
        /// <returns>성공여부</returns>
        public UInt32 FeedUntilMark()
        {
            return printer.FeedUntilMark();
        }

        #region windows generate Code

        /// <summary>
        /// 사용하고 있는 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
