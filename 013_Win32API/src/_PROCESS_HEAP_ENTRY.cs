/*
 * A 28-byte entry with five fixed fields and, at offset 12, a union of two 16-byte views, Block
 * and Region; 12 + 16 = 28.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 28)]
    public struct _PROCESS_HEAP_ENTRY
    {
        [FieldOffset(0)]
        public unsafe void* lpData;
        [FieldOffset(4)]
        public uint cbData;
        [FieldOffset(8)]
        public byte cbOverhead;
        [FieldOffset(9)]
        public byte iRegionIndex;
        [FieldOffset(10)]
        public ushort wFlags;
        /// <summary>
        /// Block and Region share bytes 12–27, so writing through one view changes what the other
        /// reads.
        /// </summary>
        [FieldOffset(12)]
        public _PROCESS_HEAP_ENTRY.nested_Block Block;
        [FieldOffset(12)]
        public _PROCESS_HEAP_ENTRY.nested_Region Region;

        /// <summary>
        /// Declared as 16 bytes even though its fields end at 8, so it spans the same bytes as
        /// nested_Region.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size  = 16)]
        public struct nested_Block
        {
            [FieldOffset(0)]
            public unsafe void* hMem;
            [FieldOffset(4)]
            public uint dwReserved_3;
        }

        [StructLayout(LayoutKind.Explicit, Size  = 16)]
        public struct nested_Region
        {
            [FieldOffset(0)]
            public uint dwCommittedSize;
            [FieldOffset(4)]
            public uint dwUnCommittedSize;
            [FieldOffset(8)]
            public unsafe void* lpFirstBlock;
            [FieldOffset(12)]
            public unsafe void* lpLastBlock;
        }
    }
}
