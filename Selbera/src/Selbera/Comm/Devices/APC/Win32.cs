using System;

namespace Selbera.Comm
{
    /// <summary>
    /// The C runtime's memcpy that the APC task code copies its telegram structs with (the console of 006
    /// has it as a msvcrt import); a managed block copy.
    /// </summary>
    internal static class Win32
    {
        public static unsafe IntPtr memcpy(void* dest, void* source, int size)
        {
            Buffer.MemoryCopy(source, dest, size, size);
            return new IntPtr(dest);
        }
    }
}
