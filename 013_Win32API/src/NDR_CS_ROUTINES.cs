/*
 * Pairs a pointer to the four-slot NDR_CS_SIZE_CONVERT_ROUTINES table with one untyped pointer, in
 * 8 bytes.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct NDR_CS_ROUTINES {
        [FieldOffset(0)]
        public NDR_CS_SIZE_CONVERT_ROUTINES* pSizeConvertRoutines;

        [FieldOffset(4)]
        public void* pTagGettingRoutines;
    }
}
