/*
 * Describes one memory region as a fixed 28-byte block: two pointer fields, then five uint fields,
 * each placed at an explicit byte offset. The offsets step by 4 after each pointer, so the layout
 * holds only where pointers are 4 bytes wide.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 28)]
    public struct _MEMORY_BASIC_INFORMATION
    {
        [FieldOffset(0)]
        public unsafe void* BaseAddress;
        [FieldOffset(4)]
        public unsafe void* AllocationBase;
        [FieldOffset(8)]
        public uint AllocationProtect;
        [FieldOffset(12)]
        public uint RegionSize;
        [FieldOffset(16)]
        public uint State;
        [FieldOffset(20)]
        public uint Protect;
        [FieldOffset(24)]
        public uint Type;
    }
}
