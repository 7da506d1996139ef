/*
 * Glyph measurements: black-box width and height, an 8-byte origin POINT at 8, then two 16-bit
 * cell increments at 16 and 18.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    public struct _GLYPHMETRICS
    {
        [FieldOffset(0)]
        public uint gmBlackBoxX;
        [FieldOffset(4)]
        public uint gmBlackBoxY;
        [FieldOffset(8)]
        public POINT gmptGlyphOrigin;
        [FieldOffset(16)]
        public short gmCellIncX;
        [FieldOffset(18)]
        public short gmCellIncY;
    }
}
