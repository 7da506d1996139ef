/*
 * A byte buffer given as a length cbData followed by a pointer pbData, 8 bytes in all.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _EFS_HASH_BLOB
    {
        [FieldOffset(0)]
        public uint cbData;
        [FieldOffset(4)]
        public unsafe byte* pbData;
    }
}
