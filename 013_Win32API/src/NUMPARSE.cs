/*
 * Lays out six 4-byte integers for a number parse: digit count, input and output flags, characters
 * used and two scale values. With no pointers, it is 24 bytes in any process.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct NUMPARSE {
        [FieldOffset(0)]
        public int cDig;

        [FieldOffset(4)]
        public uint dwInFlags;

        [FieldOffset(8)]
        public uint dwOutFlags;

        [FieldOffset(12)]
        public int cchUsed;

        [FieldOffset(16)]
        public int nBaseShift;

        [FieldOffset(20)]
        public int nPwr10;
    }
}
