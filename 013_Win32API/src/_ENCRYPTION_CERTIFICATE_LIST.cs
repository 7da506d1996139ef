/*
 * A count nUsers and a pointer to that many pointers to certificate records.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _ENCRYPTION_CERTIFICATE_LIST
    {
        [FieldOffset(0)]
        public uint nUsers;
        [FieldOffset(4)]
        public unsafe _ENCRYPTION_CERTIFICATE** pUsers;
    }
}
