/*
 * Identifies a property in 8 bytes. ulKind tells whether the 4 shared bytes at offset 4 hold a
 * numeric id or a UTF-16 name pointer.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct PROPSPEC {
        [FieldOffset(0)]
        public uint ulKind;

        [FieldOffset(4)]
        public uint propid;

        [FieldOffset(4)]
        public ushort* lpwstr;
    }
}
