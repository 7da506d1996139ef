/*
 * Standalone copy of the 12-byte pointer-slot table layout that RefIdToPointer uses inside
 * _FULL_PTR_XLAT_TABLES.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct _FULL_PTR_XLAT_TABLES____unnamed
    {
        [FieldOffset(0)]
        public unsafe void** XlatTable;
        [FieldOffset(4)]
        public unsafe byte* StateTable;
        [FieldOffset(8)]
        public uint NumberOfEntries;
    }
}
