/*
 * Native encrypt-message parameters packed at explicit offsets, 36 bytes in all.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 36)]
    public struct _CRYPT_ENCRYPT_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgEncodingType;
        /// <summary>
        /// The provider handle is held as a 32-bit uint, not as a pointer type.
        /// </summary>
        [FieldOffset(8)]
        public uint hCryptProv;
        /// <summary>
        /// The algorithm identifier is embedded, not pointed to, and spans 12 bytes from 12 to 23,
        /// so the next field starts at 24.
        /// </summary>
        [FieldOffset(12)]
        public CRYPT_ALGORITHM_IDENTIFIER ContentEncryptionAlgorithm;
        [FieldOffset(24)]
        public unsafe void* pvEncryptionAuxInfo;
        [FieldOffset(28)]
        public uint dwFlags;
        [FieldOffset(32)]
        public uint dwInnerContentType;
    }
}
