/*
 * A standalone 8-byte pointer pair with the same layout as the APC view of
 * _RPC_ASYNC_STATE.nested_u.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 8)]
    public struct _RPC_ASYNC_STATE____unnamed____unnamed
    {
        [FieldOffset(0)]
        public unsafe void* NotificationRoutine;
        [FieldOffset(4)]
        public unsafe void* hThread;
    }
}
