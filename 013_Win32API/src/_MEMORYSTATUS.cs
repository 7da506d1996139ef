/*
 * Eight 32-bit words reporting memory load and the total and available physical, page-file and
 * virtual sizes. Each size is a uint, so none can go above 4294967295; the EX form widens them to
 * 64 bits.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public struct _MEMORYSTATUS
    {
        [FieldOffset(0)]
        public uint dwLength;
        [FieldOffset(4)]
        public uint dwMemoryLoad;
        [FieldOffset(8)]
        public uint dwTotalPhys;
        [FieldOffset(12)]
        public uint dwAvailPhys;
        [FieldOffset(16)]
        public uint dwTotalPageFile;
        [FieldOffset(20)]
        public uint dwAvailPageFile;
        [FieldOffset(24)]
        public uint dwTotalVirtual;
        [FieldOffset(28)]
        public uint dwAvailVirtual;
    }
}
