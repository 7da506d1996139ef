/*
 * A count cUrl and a pointer to that many UTF-16 string pointers.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _CRYPT_URL_ARRAY
    {
        [FieldOffset(0)]
        public uint cUrl;
        [FieldOffset(4)]
        public unsafe ushort** rgwszUrl;
    }
}
