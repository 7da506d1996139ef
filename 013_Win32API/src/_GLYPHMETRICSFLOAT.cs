/*
 * Float form of the glyph measurements, where each scalar is a 4-byte float, with an 8-byte
 * POINTFLOAT origin at 8, for 24 bytes.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct _GLYPHMETRICSFLOAT
    {
        [FieldOffset(0)]
        public float gmfBlackBoxX;
        [FieldOffset(4)]
        public float gmfBlackBoxY;
        [FieldOffset(8)]
        public POINTFLOAT gmfptGlyphOrigin;
        [FieldOffset(16)]
        public float gmfCellIncX;
        [FieldOffset(20)]
        public float gmfCellIncY;
    }
}
