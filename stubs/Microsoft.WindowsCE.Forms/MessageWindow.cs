// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms (MessageWindow, Message): only
// the members the parts use. Each MessageWindow registers its window procedure with the coredll
// stand-in (stubs/native/coredll.c), so a message sent or posted to its Hwnd reaches WndProc.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
    }

    public class MessageWindow : IDisposable
    {
        delegate IntPtr WindowProcedure(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("coredll.dll")]
        static extern IntPtr StubCreateWindow(WindowProcedure procedure, string name);

        [DllImport("coredll.dll")]
        static extern void StubDestroyWindow(IntPtr hwnd);

        readonly WindowProcedure procedure;
        IntPtr hwnd;

        public MessageWindow()
        {
            procedure = Receive;
            hwnd = StubCreateWindow(procedure, null);
        }

        ~MessageWindow()
        {
            Dispose();
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        IntPtr Receive(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Message m = new Message { HWnd = hwnd, Msg = msg, WParam = wParam, LParam = lParam };
            WndProc(ref m);
            return IntPtr.Zero;
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public void Dispose()
        {
            if (hwnd != IntPtr.Zero)
                StubDestroyWindow(hwnd);
            hwnd = IntPtr.Zero;
        }
    }
}
