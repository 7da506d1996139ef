/*
 * Lays out the same 24-byte number format as NUMBERFMTA, but its separator strings are UTF-16
 * (ushort*). The pointers sit 4 bytes apart, which assumes 32-bit pointers.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct NUMBERFMTW {
        [FieldOffset(0)]
        public uint NumDigits;

        [FieldOffset(4)]
        public uint LeadingZero;

        [FieldOffset(8)]
        public uint Grouping;

        [FieldOffset(12)]
        public ushort* lpDecimalSep;

        [FieldOffset(16)]
        public ushort* lpThousandSep;

        [FieldOffset(20)]
        public uint NegativeOrder;
    }
}
