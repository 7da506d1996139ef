/*
 * A count nCert_Hash and a pointer to that many pointers to hash records.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _ENCRYPTION_CERTIFICATE_HASH_LIST
    {
        [FieldOffset(0)]
        public uint nCert_Hash;
        [FieldOffset(4)]
        public unsafe _ENCRYPTION_CERTIFICATE_HASH** pUsers;
    }
}
