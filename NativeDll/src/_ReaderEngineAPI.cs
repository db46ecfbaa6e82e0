/*
 * Declares static P/Invoke entry points into the native reader DLL, plus one Windows CE text
 * conversion call. Each method marshals straight to the native export of the same name, so this
 * class holds no state. Callers own every buffer, size and handle they pass.
 */
using System;

namespace NativeDll
{
    public class _ReaderEngineAPI
    {
        /// <summary>
        /// Every entry uses default marshalling. A byte[] reaches the native side as a pointer to
        /// the array's data, and the int after it is the only length the native side receives.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetDllVer(byte[] version, int size);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int InitReader();

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern void DeInitReader();

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetDecodeData(byte[] buf, int bufSize);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetBcReaderType();

        /// <summary>
        /// A bool return value or argument is marshalled by default as a 4-byte Win32 BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern bool GetActiveBcReader();

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int SetActiveBcReader(bool actDC);

        /// <summary>
        /// The handle comes back through the ref argument, and that same variable is passed back by
        /// ref to FreeReaderHandle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetReaderHandle(ref IntPtr handle);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int FreeReaderHandle(ref IntPtr handle);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetDecodeType();

        /// <summary>
        /// Unlike GetDllVer, no length goes with this buffer, so the native side gets no bound for
        /// the array it receives.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetDecoderVersion_1D955(byte[] version);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int ResetReaderToDefault();

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int ReadBarcodeData(ref int codeType, byte[] buf, int bufSize, int timeout);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int Beeper(int mode, byte[] path);

        [System.Runtime.InteropServices.DllImport("ReaderDllMobile.dll")]
        public static extern int GetOutputRecord(int target, byte[] buf, int bufSize);

        // Windows CE's call: writes the converted characters into the string it is given.
        [System.Runtime.InteropServices.DllImport("coredll.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int MultiByteToWideChar(int codePage, int flags, byte[] multiByte, int multiByteLength, string wideChar, int wideCharLength);
    }
}
