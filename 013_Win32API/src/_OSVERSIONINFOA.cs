/*
 * A fixed 148-byte block: five uint fields, then a narrow string buffer.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 148)]
    public struct _OSVERSIONINFOA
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
        /// <summary>
        /// Only its first sbyte is named; bytes 20–147 form the 128-byte buffer.
        /// </summary>
        [FieldOffset(20)]
        public sbyte szCSDVersion_128;
    }
}
