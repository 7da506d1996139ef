/*
 * Two 4-byte signed coordinates, x then y, in 8 bytes, with the same layout as POINTL.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct POINT {
        [FieldOffset(0)]
        public int x;

        [FieldOffset(4)]
        public int y;
    }
}
