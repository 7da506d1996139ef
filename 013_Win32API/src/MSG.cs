/*
 * Lays out a 28-byte window message record. The window handle pointer gets only 4 bytes, so the
 * offsets hold only with 4-byte pointers.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public unsafe struct MSG {
        [FieldOffset(0)]
        public HWND__* hwnd;

        [FieldOffset(4)]
        public uint message;

        /// <summary>
        /// wParam and lParam are 4 bytes each here, one unsigned and one signed.
        /// </summary>
        [FieldOffset(8)]
        public uint wParam;

        [FieldOffset(12)]
        public int lParam;

        [FieldOffset(16)]
        public uint time;

        [FieldOffset(20)]
        public POINT pt;
    }
}
