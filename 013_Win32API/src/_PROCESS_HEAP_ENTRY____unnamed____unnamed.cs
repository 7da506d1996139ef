/*
 * A standalone struct with the same 16-byte layout as _PROCESS_HEAP_ENTRY.nested_Block, though it
 * is still a distinct C# type.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 16)]
    public struct _PROCESS_HEAP_ENTRY____unnamed____unnamed
    {
        [FieldOffset(0)]
        public unsafe void* hMem;
        [FieldOffset(4)]
        public uint dwReserved_3;
    }
}
