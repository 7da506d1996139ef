/*
 * Lays out 8 bytes: a string data pointer typed as bytes, then a 16-bit flag that gives the
 * character width and a 16-bit length.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct OUTPUT_DEBUG_STRING_INFO {
        [FieldOffset(0)]
        public sbyte* lpDebugStringData;

        [FieldOffset(4)]
        public ushort fUnicode;

        [FieldOffset(6)]
        public ushort nDebugStringLength;
    }
}
