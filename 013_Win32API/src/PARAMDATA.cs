/*
 * Pairs a UTF-16 name pointer with a 16-bit type code. Bytes 6 and 7 are padding.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct PARAMDATA {
        [FieldOffset(0)]
        public ushort* szName;

        [FieldOffset(4)]
        public ushort vt;
    }
}
