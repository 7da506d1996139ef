/*
 * Same 12-byte layout as _QUERY_SERVICE_LOCK_STATUSA, with the owner pointer typed ushort* for
 * 16-bit characters.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 12)]
    public struct _QUERY_SERVICE_LOCK_STATUSW
    {
        [FieldOffset(0)]
        public uint fIsLocked;
        [FieldOffset(4)]
        public unsafe ushort* lpLockOwner;
        [FieldOffset(8)]
        public uint dwLockDuration;
    }
}
