/*
 * Verification inputs: a size, the list identifier blob, and two counted arrays of store handles,
 * one for list stores and one for signer stores.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public struct _CTL_VERIFY_USAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public CRYPT_OBJID_BLOB ListIdentifier;
        [FieldOffset(12)]
        public uint cCtlStore;
        [FieldOffset(16)]
        public unsafe void** rghCtlStore;
        [FieldOffset(20)]
        public uint cSignerStore;
        [FieldOffset(24)]
        public unsafe void** rghSignerStore;
    }
}
