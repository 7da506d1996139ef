/*
 * Lays out a 24-byte number format: three unsigned settings, two pointers to ANSI separator
 * strings and a final unsigned setting. The pointers sit 4 bytes apart, which assumes 32-bit
 * pointers.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct NUMBERFMTA {
        [FieldOffset(0)]
        public uint NumDigits;

        [FieldOffset(4)]
        public uint LeadingZero;

        [FieldOffset(8)]
        public uint Grouping;

        [FieldOffset(12)]
        public sbyte* lpDecimalSep;

        [FieldOffset(16)]
        public sbyte* lpThousandSep;

        [FieldOffset(20)]
        public uint NegativeOrder;
    }
}
