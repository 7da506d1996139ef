/*
 * Four single bytes: two base-address bytes and two flag bytes, with no accessors that split the
 * flag bits.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct _LDT_ENTRY____unnamed____unnamed
    {
        [FieldOffset(0)]
        public byte BaseMid;
        [FieldOffset(1)]
        public byte Flags1;
        [FieldOffset(2)]
        public byte Flags2;
        [FieldOffset(3)]
        public byte BaseHi;
    }
}
