/*
 * Pairs a pointer to a tagPARAMDESCEX record with 16-bit parameter flags. The last 2 of its 8
 * bytes are padding.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct PARAMDESC {
        [FieldOffset(0)]
        public tagPARAMDESCEX* pparamdescex;

        [FieldOffset(4)]
        public ushort wParamFlags;
    }
}
