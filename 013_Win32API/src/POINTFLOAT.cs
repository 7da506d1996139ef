/*
 * Two single-precision coordinates, x then y, packed into 8 bytes.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct POINTFLOAT {
        [FieldOffset(0)]
        public float x;

        [FieldOffset(4)]
        public float y;
    }
}
