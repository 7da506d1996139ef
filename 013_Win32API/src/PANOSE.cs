/*
 * Packs ten one-byte font classification values into exactly 10 bytes with no padding, so an array
 * of these has a 10-byte stride. Each byte follows field order, from family type at offset 0 to
 * x-height at offset 9.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 10)]
    public struct PANOSE {
        [FieldOffset(0)]
        public byte bFamilyType;

        [FieldOffset(1)]
        public byte bSerifStyle;

        [FieldOffset(2)]
        public byte bWeight;

        [FieldOffset(3)]
        public byte bProportion;

        [FieldOffset(4)]
        public byte bContrast;

        [FieldOffset(5)]
        public byte bStrokeVariation;

        [FieldOffset(6)]
        public byte bArmStyle;

        [FieldOffset(7)]
        public byte bLetterform;

        [FieldOffset(8)]
        public byte bMidline;

        [FieldOffset(9)]
        public byte bXHeight;
    }
}
