/*
 * Native key-sign parameters: a size, an encoding word, a provider handle, a key spec and two
 * embedded 12-byte algorithm identifiers, 44 bytes in all.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 44)]
    public struct _CRYPT_KEY_SIGN_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgAndCertEncodingType;
        [FieldOffset(8)]
        public uint hCryptProv;
        [FieldOffset(12)]
        public uint dwKeySpec;
        [FieldOffset(16)]
        public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
        [FieldOffset(28)]
        public unsafe void* pvHashAuxInfo;
        /// <summary>
        /// Starts at 32 and runs 12 bytes, ending the struct exactly at 44.
        /// </summary>
        [FieldOffset(32)]
        public CRYPT_ALGORITHM_IDENTIFIER PubKeyAlgorithm;
    }
}
