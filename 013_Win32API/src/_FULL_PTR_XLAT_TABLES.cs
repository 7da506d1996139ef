/*
 * Tables that translate between pointers and reference ids, 32 bytes in all. RefIdToPointer holds
 * an array of pointer slots, a byte state array and an entry count. PointerToRefId holds
 * NumberOfBuckets list heads, each chaining elements through Next, plus a HashMask. NextRefId and
 * XlatSide follow at 24 and 28.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public struct _FULL_PTR_XLAT_TABLES
    {
        [FieldOffset(0)]
        public nested_RefIdToPointer RefIdToPointer;
        [FieldOffset(12)]
        public nested_PointerToRefId PointerToRefId;
        [FieldOffset(24)]
        public uint NextRefId;
        /// <summary>
        /// Only 4 bytes remain before the fixed 32-byte end, so this field must fit in them.
        /// </summary>
        [FieldOffset(28)]
        public XLAT_SIDE XlatSide;
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        public struct nested_PointerToRefId
        {
            [FieldOffset(0)]
            public unsafe _FULL_PTR_TO_REFID_ELEMENT** XlatTable;
            [FieldOffset(4)]
            public uint NumberOfBuckets;
            [FieldOffset(8)]
            public uint HashMask;
        }
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        public struct nested_RefIdToPointer
        {
            [FieldOffset(0)]
            public unsafe void** XlatTable;
            [FieldOffset(4)]
            public unsafe byte* StateTable;
            [FieldOffset(8)]
            public uint NumberOfEntries;
        }
    }
}
