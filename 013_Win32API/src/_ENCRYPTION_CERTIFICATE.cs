/*
 * A total-length word, a pointer to a SID and a pointer to a certificate blob.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct _ENCRYPTION_CERTIFICATE
    {
        [FieldOffset(0)]
        public uint cbTotalLength;
        [FieldOffset(4)]
        public unsafe SID* pUserSid;
        [FieldOffset(8)]
        public unsafe _CERTIFICATE_BLOB* pCertBlob;
    }
}
