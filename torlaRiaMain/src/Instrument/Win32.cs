/*
 * Declares native Windows bindings for use from managed code: memcpy from the C runtime for raw
 * byte copies between pointers, and GetCursorPos from user32, which fills a POINT with the
 * cursor's screen position.
 */
using System;
using System.Timers;
using System.Runtime.InteropServices;

using torlaRia.Main.Resource;
using System.Windows.Forms;
using Selbera.Domain.Device;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// microsoft Windows API
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// Cdecl matches the C runtime's calling convention; size is a byte count, and both
        /// pointers must stay fixed for the whole call.
        /// </summary>
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = false)]
        public static extern unsafe IntPtr memcpy(void* dest, void* source, int size);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetCursorPos(out POINT pt);
        /// <summary>
        /// POINT
        /// </summary>
        public struct POINT
        {
            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }

            /// <summary>
            /// Two 32-bit fields in X then Y order, so the struct's default sequential layout lines
            /// up with the native POINT that GetCursorPos writes.
            /// </summary>
            public int X;
            public int Y;
        };
    }
}
