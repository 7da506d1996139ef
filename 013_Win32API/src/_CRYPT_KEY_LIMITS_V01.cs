/*
 * Six consecutive 32-bit words giving limits for one algorithm id: a version, the id, minimum and
 * maximum key lengths, and required and disallowed flag masks.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct _CRYPT_KEY_LIMITS_V01
    {
        [FieldOffset(0)]
        public uint dwVersion;
        [FieldOffset(4)]
        public uint algId;
        [FieldOffset(8)]
        public uint dwMinKeyLength;
        [FieldOffset(12)]
        public uint dwMaxKeyLength;
        [FieldOffset(16)]
        public uint dwRequiredFlags;
        [FieldOffset(20)]
        public uint dwDisallowedFlags;
    }
}
