/*
 * Lays out one 40-byte text run: a position, a character count n, an ANSI string pointer, option
 * flags, a 16-byte clip rectangle and a pointer to integer spacing values.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public unsafe struct POLYTEXTA {
        [FieldOffset(0)]
        public int x;

        [FieldOffset(4)]
        public int y;

        [FieldOffset(8)]
        public uint n;

        [FieldOffset(12)]
        public sbyte* lpstr;

        [FieldOffset(16)]
        public uint uiFlags;

        [FieldOffset(20)]
        public RECT rcl;

        [FieldOffset(36)]
        public int* pdx;
    }
}
