/*
 * Shows grey placeholder text in a text box by sending the cue-banner window message through the
 * native SendMessage, with the text marshalled as a Unicode string.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Wish.Utility
{
    public class Win32Utility
    {
        private const int EM_SETCUEBANNER = 0x1501;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        /// <summary>
        /// 设置文本框为空时显示的灰色提示文字;没有SendMessage的系统(Mono)上不显示提示
        /// </summary>
        public static void SetCueText(TextBox box, string text)
        {
            try
            {
                // Reading Handle creates the native window if needed.
                SendMessage(box.Handle, EM_SETCUEBANNER, IntPtr.Zero, text);
            }
            catch (EntryPointNotFoundException)
            {
            }
        }
    }
}
