/*
 * Same 12-byte shape as the decode record: a size word, then two untyped function-pointer slots.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct _CRYPT_ENCODE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe void* pfnAlloc;
        [FieldOffset(8)]
        public unsafe void* pfnFree;
    }
}
