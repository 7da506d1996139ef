/*
 * Two uint fields followed by one LUID_AND_ATTRIBUTES, for which the 20-byte size leaves 12 bytes.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 20)]
    public struct _PRIVILEGE_SET
    {
        [FieldOffset(0)]
        public uint PrivilegeCount;
        [FieldOffset(4)]
        public uint Control;
        [FieldOffset(8)]
        public LUID_AND_ATTRIBUTES Privilege_1;
    }
}
