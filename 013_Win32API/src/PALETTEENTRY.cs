/*
 * Packs one palette color into 4 bytes with no padding: red, green, blue, then a flags byte.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct PALETTEENTRY {
        [FieldOffset(0)]
        public byte peRed;

        [FieldOffset(1)]
        public byte peGreen;

        [FieldOffset(2)]
        public byte peBlue;

        [FieldOffset(3)]
        public byte peFlags;
    }
}
