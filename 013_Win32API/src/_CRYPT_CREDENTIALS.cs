/*
 * Mirrors a native credentials record at fixed byte offsets. The pointer fields sit 4 bytes apart,
 * so the layout presumes 4-byte pointers.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct _CRYPT_CREDENTIALS
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe sbyte* pszCredentialsOid;
        [FieldOffset(8)]
        public unsafe void* pvCredentials;
    }
}
