/*
 * Extends the _OSVERSIONINFOA layout, with identical fields through offset 147, then adds
 * service-pack and product fields up to a 156-byte total.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 156)]
    public struct _OSVERSIONINFOEXA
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
        public sbyte szCSDVersion_128;
        /// <summary>
        /// Offset 148 is 20 plus the 128-byte buffer, so this field starts right after it; changing
        /// the buffer size would require moving every offset below.
        /// </summary>
        [FieldOffset(148)]
        public ushort wServicePackMajor;
        [FieldOffset(150)]
        public ushort wServicePackMinor;
        [FieldOffset(152)]
        public ushort wSuiteMask;
        [FieldOffset(154)]
        public byte wProductType;
        [FieldOffset(155)]
        public byte wReserved;
    }
}
