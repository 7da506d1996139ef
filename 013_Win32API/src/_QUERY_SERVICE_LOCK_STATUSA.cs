/*
 * A 12-byte block: a uint flag, a pointer to a narrow owner string, and a uint duration.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 12)]
    public struct _QUERY_SERVICE_LOCK_STATUSA
    {
        [FieldOffset(0)]
        public uint fIsLocked;
        [FieldOffset(4)]
        public unsafe sbyte* lpLockOwner;
        [FieldOffset(8)]
        public uint dwLockDuration;
    }
}
