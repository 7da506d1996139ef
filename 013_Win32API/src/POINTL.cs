/*
 * Two 4-byte signed coordinates, x at offset 0 and y at offset 4, matching POINT byte for byte.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct POINTL {
        [FieldOffset(0)]
        public int x;

        [FieldOffset(4)]
        public int y;
    }
}
