/*
 * Holds a size word and two untyped function-pointer slots at fixed offsets, 12 bytes in all.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct _CRYPT_DECODE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe void* pfnAlloc;
        [FieldOffset(8)]
        public unsafe void* pfnFree;
    }
}
