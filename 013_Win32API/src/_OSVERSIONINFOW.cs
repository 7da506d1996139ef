/*
 * Wide form of _OSVERSIONINFOA: the same five uint fields, then a 128-unit ushort buffer.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 276)]
    public struct _OSVERSIONINFOW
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
        /// Bytes 20–275 hold the buffer, 256 bytes in all, reached through this field's address.
        /// </summary>
        [FieldOffset(20)]
        public ushort szCSDVersion_128;
    }
}
