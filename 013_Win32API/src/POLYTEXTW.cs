/*
 * Lays out the same 40-byte text run as POLYTEXTA, but its string is UTF-16 (ushort*), and n
 * counts 16-bit characters.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public unsafe struct POLYTEXTW {
        [FieldOffset(0)]
        public int x;

        [FieldOffset(4)]
        public int y;

        [FieldOffset(8)]
        public uint n;

        [FieldOffset(12)]
        public ushort* lpstr;

        [FieldOffset(16)]
        public uint uiFlags;

        [FieldOffset(20)]
        public RECT rcl;

        [FieldOffset(36)]
        public int* pdx;
    }
}
