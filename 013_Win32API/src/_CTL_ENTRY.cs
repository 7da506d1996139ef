/*
 * One list entry: an embedded 8-byte identifier blob, then an attribute count and a pointer to
 * that many attributes.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct _CTL_ENTRY
    {
        [FieldOffset(0)]
        public CRYPT_OBJID_BLOB SubjectIdentifier;
        [FieldOffset(8)]
        public uint cAttribute;
        [FieldOffset(12)]
        public unsafe CRYPT_ATTRIBUTE* rgAttribute;
    }
}
