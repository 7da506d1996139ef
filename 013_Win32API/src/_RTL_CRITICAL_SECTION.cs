/*
 * A 24-byte lock record whose DebugInfo points to an _RTL_CRITICAL_SECTION_DEBUG, which in turn
 * holds a CriticalSection pointer back to this type.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 24)]
    public struct _RTL_CRITICAL_SECTION
    {
        [FieldOffset(0)]
        public unsafe _RTL_CRITICAL_SECTION_DEBUG * DebugInfo;
        [FieldOffset(4)]
        public int LockCount;
        [FieldOffset(8)]
        public int RecursionCount;
        [FieldOffset(12)]
        public unsafe void* OwningThread;
        [FieldOffset(16)]
        public unsafe void* LockSemaphore;
        [FieldOffset(20)]
        public uint SpinCount;
    }
}
