/*
 * Three uint fields laid out back to back in 12 bytes, starting with Length at offset 0.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 12)]
    public struct _RPC_POLICY
    {
        [FieldOffset(0)]
        public uint Length;
        [FieldOffset(4)]
        public uint EndpointFlags;
        [FieldOffset(8)]
        public uint NICFlags;
    }
}
