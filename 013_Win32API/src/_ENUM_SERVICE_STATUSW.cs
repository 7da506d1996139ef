/*
 * UTF-16 form of the same record: two wide string pointers, then a 28-byte SERVICE_STATUS from
 * offset 8.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 36)]
    public struct _ENUM_SERVICE_STATUSW
    {
        [FieldOffset(0)]
        public unsafe ushort* lpServiceName;
        [FieldOffset(4)]
        public unsafe ushort* lpDisplayName;
        [FieldOffset(8)]
        public SERVICE_STATUS ServiceStatus;
    }
}
