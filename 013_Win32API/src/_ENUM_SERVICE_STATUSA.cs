/*
 * Two 8-bit string pointers for the service and display names, followed by an embedded 28-byte
 * SERVICE_STATUS that ends at 36.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 36)]
    public struct _ENUM_SERVICE_STATUSA
    {
        [FieldOffset(0)]
        public unsafe sbyte* lpServiceName;
        [FieldOffset(4)]
        public unsafe sbyte* lpDisplayName;
        [FieldOffset(8)]
        public SERVICE_STATUS ServiceStatus;
    }
}
