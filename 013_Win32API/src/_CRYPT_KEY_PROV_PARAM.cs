/*
 * One provider parameter: an id, a byte buffer given as a pointer and a length, and a flags word.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct _CRYPT_KEY_PROV_PARAM
    {
        [FieldOffset(0)]
        public uint dwParam;
        [FieldOffset(4)]
        public unsafe byte* pbData;
        [FieldOffset(8)]
        public uint cbData;
        [FieldOffset(12)]
        public uint dwFlags;
    }
}
