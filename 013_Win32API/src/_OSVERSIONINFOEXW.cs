/*
 * Wide-character form of _OSVERSIONINFOEXA, with the same fields and 284 bytes in total.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 284)]
    public struct _OSVERSIONINFOEXW
    {
        [FieldOffset(0)]
        public uint dwOSVersionInfoSize;
        [FieldOffset(4)]
        public uint dwMajorVersion;
        [FieldOffset(8)]
        public uint dwMinorVersion;
        [FieldOffset(12)]
        public uint dwBuildNumber;
        [FieldOffset(16)]
        public uint dwPlatformId;
        [FieldOffset(20)]
        public ushort szCSDVersion_128;
        /// <summary>
        /// The ushort buffer spans 128 units × 2 bytes = 256 bytes from offset 20, so the trailing
        /// fields start at 276, 128 bytes later than in the narrow form.
        /// </summary>
        [FieldOffset(276)]
        public ushort wServicePackMajor;
        [FieldOffset(278)]
        public ushort wServicePackMinor;
        [FieldOffset(280)]
        public ushort wSuiteMask;
        [FieldOffset(282)]
        public byte wProductType;
        [FieldOffset(283)]
        public byte wReserved;
    }
}
