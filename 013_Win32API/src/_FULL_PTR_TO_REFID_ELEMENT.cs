/*
 * A list node that links a raw pointer to a reference id and carries a state byte. Next chains
 * nodes of this same type.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct _FULL_PTR_TO_REFID_ELEMENT
    {
        [FieldOffset(0)]
        public unsafe _FULL_PTR_TO_REFID_ELEMENT* Next;
        [FieldOffset(4)]
        public unsafe void* Pointer;
        [FieldOffset(8)]
        public uint RefId;
        [FieldOffset(12)]
        public byte State;
    }
}
