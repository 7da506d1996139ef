/*
 * Splits a 64-bit value into two halves. For LowPart 5 and HighPart 1, the value is 4294967296
 * plus 5, which is 4294967301.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _LARGE_INTEGER____unnamed
    {
        [FieldOffset(0)]
        public uint LowPart;
        [FieldOffset(4)]
        public int HighPart;
    }
}
