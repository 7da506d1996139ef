/*
 * Two pointer fields followed by two uint identifiers, packed into 16 bytes at 4-byte steps.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 16)]
    public struct _PROCESS_INFORMATION
    {
        [FieldOffset(0)]
        public unsafe void* hProcess;
        [FieldOffset(4)]
        public unsafe void* hThread;
        [FieldOffset(8)]
        public uint dwProcessId;
        [FieldOffset(12)]
        public uint dwThreadId;
    }
}
