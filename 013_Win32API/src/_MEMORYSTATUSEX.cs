/*
 * Wide form of the memory report: two 32-bit words, then seven 64-bit sizes from offset 8 in steps
 * of 8, ending at 64.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    public struct _MEMORYSTATUSEX
    {
        /// <summary>
        /// By the usual Win32 convention, a caller sets this to the struct's size, 64, before the
        /// call.
        /// </summary>
        [FieldOffset(0)]
        public uint dwLength;
        [FieldOffset(4)]
        public uint dwMemoryLoad;
        [FieldOffset(8)]
        public ulong ullTotalPhys;
        [FieldOffset(16)]
        public ulong ullAvailPhys;
        [FieldOffset(24)]
        public ulong ullTotalPageFile;
        [FieldOffset(32)]
        public ulong ullAvailPageFile;
        [FieldOffset(40)]
        public ulong ullTotalVirtual;
        [FieldOffset(48)]
        public ulong ullAvailVirtual;
        [FieldOffset(56)]
        public ulong ullAvailExtendedVirtual;
    }
}
