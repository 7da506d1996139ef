/*
 * A 4-byte union: all three pointer fields share offset 0, so writing any one of them overwrites
 * the other two.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 4)]
    public struct _MIDL_STUB_DESC____unnamed
    {
        [FieldOffset(0)]
        public unsafe void** pAutoHandle;
        [FieldOffset(0)]
        public unsafe void** pPrimitiveHandle;
        [FieldOffset(0)]
        public unsafe __GENERIC_BINDING_INFO* pGenericBindingInfo;
    }
}
