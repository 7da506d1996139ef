/*
 * Native key-provider record: two UTF-16 name pointers, a provider type and flags, a counted
 * parameter array and a key spec, in 4-byte steps to 28 bytes.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public struct _CRYPT_KEY_PROV_INFO
    {
        [FieldOffset(0)]
        public unsafe ushort* pwszContainerName;
        [FieldOffset(4)]
        public unsafe ushort* pwszProvName;
        [FieldOffset(8)]
        public uint dwProvType;
        [FieldOffset(12)]
        public uint dwFlags;
        /// <summary>
        /// Gives the number of 16-byte _CRYPT_KEY_PROV_PARAM entries that rgProvParam points to.
        /// </summary>
        [FieldOffset(16)]
        public uint cProvParam;
        [FieldOffset(20)]
        public unsafe _CRYPT_KEY_PROV_PARAM* rgProvParam;
        [FieldOffset(24)]
        public uint dwKeySpec;
    }
}
