/*
 * Native hash-message parameters: a size, an encoding word, a provider handle, an embedded
 * algorithm identifier and an auxiliary-info pointer.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public struct _CRYPT_HASH_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgEncodingType;
        [FieldOffset(8)]
        public uint hCryptProv;
        /// <summary>
        /// Takes bytes 12 through 23, so pvHashAuxInfo lands at 24 and the struct ends at 28.
        /// </summary>
        [FieldOffset(12)]
        public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
        [FieldOffset(24)]
        public unsafe void* pvHashAuxInfo;
    }
}
