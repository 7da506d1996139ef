/*
 * A total length, a SID pointer, a pointer to a hash blob and a UTF-16 display-string pointer.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct _ENCRYPTION_CERTIFICATE_HASH
    {
        [FieldOffset(0)]
        public uint cbTotalLength;
        [FieldOffset(4)]
        public unsafe SID* pUserSid;
        [FieldOffset(8)]
        public unsafe _EFS_HASH_BLOB* pHash;
        [FieldOffset(12)]
        public unsafe ushort* lpDisplayInformation;
    }
}
