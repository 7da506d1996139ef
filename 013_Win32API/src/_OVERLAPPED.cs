/*
 * A 20-byte block in which Pointer overlaps Offset at byte 8.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 20)]
    public struct _OVERLAPPED
    {
        [FieldOffset(0)]
        public uint Internal;
        [FieldOffset(4)]
        public uint InternalHigh;
        [FieldOffset(8)]
        public uint Offset;
        [FieldOffset(12)]
        public uint OffsetHigh;
        /// <summary>
        /// Shares offset 8 with Offset and, with 4-byte pointers, covers only Offset; writing it
        /// replaces that value and leaves OffsetHigh untouched.
        /// </summary>
        [FieldOffset(8)]
        public unsafe void* Pointer;
        [FieldOffset(16)]
        public unsafe void* hEvent;
    }
}
