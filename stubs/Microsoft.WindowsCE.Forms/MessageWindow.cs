// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms (MessageWindow, Message), which
// only the Windows CE host has. A device library posts to a window through its Hwnd from any
// thread; here Hwnd is the native-callable pointer of a delegate
// void post(int msg, IntPtr wParam, IntPtr lParam) that hands the message to WndProc on the thread
// that created the window, through a hidden control.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public int Msg { get; internal set; }
        public IntPtr WParam { get; internal set; }
    }

    public class MessageWindow
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void PostMessage(int msg, IntPtr wParam, IntPtr lParam);

        private readonly Control target = new Control();
        private readonly PostMessage post;

        public MessageWindow()
        {
            target.CreateControl();
            post = (msg, wParam, lParam) => target.BeginInvoke(new MethodInvoker(() =>
            {
                Message m = new Message { Msg = msg, WParam = wParam };
                WndProc(ref m);
            }));
            Hwnd = Marshal.GetFunctionPointerForDelegate(post);
        }

        public IntPtr Hwnd { get; private set; }

        protected virtual void WndProc(ref Message m)
        {
        }
    }
}
