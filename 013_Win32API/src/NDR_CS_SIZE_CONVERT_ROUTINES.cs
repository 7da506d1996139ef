/*
 * Holds four untyped function pointers in fixed 4-byte slots. Callers find each routine by its
 * position, so the field order must stay as declared.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public unsafe struct NDR_CS_SIZE_CONVERT_ROUTINES {
        [FieldOffset(0)]
        public void* pfnNetSize;

        [FieldOffset(4)]
        public void* pfnToNetCs;

        [FieldOffset(8)]
        public void* pfnLocalSize;

        [FieldOffset(12)]
        public void* pfnFromNetCs;
    }
}
