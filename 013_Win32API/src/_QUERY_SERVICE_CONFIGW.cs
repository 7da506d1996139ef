/*
 * Same offsets and 36-byte size as _QUERY_SERVICE_CONFIGA, but each string pointer is a ushort*
 * that points at 16-bit characters.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 36)]
    public struct _QUERY_SERVICE_CONFIGW
    {
        [FieldOffset(0)]
        public uint dwServiceType;
        [FieldOffset(4)]
        public uint dwStartType;
        [FieldOffset(8)]
        public uint dwErrorControl;
        /// <summary>
        /// Each pointer takes 4 bytes, so the length of the text has no effect on the layout.
        /// </summary>
        [FieldOffset(12)]
        public unsafe ushort* lpBinaryPathName;
        [FieldOffset(16)]
        public unsafe ushort* lpLoadOrderGroup;
        [FieldOffset(20)]
        public uint dwTagId;
        [FieldOffset(24)]
        public unsafe ushort* lpDependencies;
        [FieldOffset(28)]
        public unsafe ushort* lpServiceStartName;
        [FieldOffset(32)]
        public unsafe ushort* lpDisplayName;
    }
}
