/*
 * A 36-byte block of three uint settings, a tag value, and five pointers to narrow strings stored
 * outside the struct.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 36)]
    public struct _QUERY_SERVICE_CONFIGA
    {
        [FieldOffset(0)]
        public uint dwServiceType;
        [FieldOffset(4)]
        public uint dwStartType;
        [FieldOffset(8)]
        public uint dwErrorControl;
        /// <summary>
        /// Copying the struct copies only these pointer values, so the strings must stay valid for
        /// as long as they are read through it.
        /// </summary>
        [FieldOffset(12)]
        public unsafe sbyte* lpBinaryPathName;
        [FieldOffset(16)]
        public unsafe sbyte* lpLoadOrderGroup;
        [FieldOffset(20)]
        public uint dwTagId;
        [FieldOffset(24)]
        public unsafe sbyte* lpDependencies;
        [FieldOffset(28)]
        public unsafe sbyte* lpServiceStartName;
        [FieldOffset(32)]
        public unsafe sbyte* lpDisplayName;
    }
}
