/*
 * Two untyped function pointers, Get then Put, in 4-byte slots. Their order fixes the layout of
 * the table.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct OLESTREAMVTBL {
        [FieldOffset(0)]
        public void* Get;

        [FieldOffset(4)]
        public void* Put;
    }
}
