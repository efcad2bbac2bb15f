/*
 * Declares the Win32 calls from user32.dll that register and unregister a system-wide hotkey, plus
 * a flags enum of modifier keys for them. A hotkey is registered with a window handle and an id,
 * and the same pair is used to unregister it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace torlaRia.Main.Base
{
    /// <summary>
    /// 热键控制
    /// </summary>
    public class HotKey
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd,
            int id,
            KeyModifiers fsModifiers,
            System.Windows.Forms.Keys vk);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        /// <summary>
        /// The values can be combined with OR; for example, Ctrl | Shift is 6.
        /// </summary>
        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }
    }
}
