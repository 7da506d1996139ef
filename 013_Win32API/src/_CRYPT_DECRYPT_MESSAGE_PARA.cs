/*
 * Native decrypt-message parameters: a size, an encoding word, and a counted array of store
 * handles.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct _CRYPT_DECRYPT_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgAndCertEncodingType;
        [FieldOffset(8)]
        public uint cCertStore;
        /// <summary>
        /// Points to cCertStore handles laid end to end.
        /// </summary>
        [FieldOffset(12)]
        public unsafe void** rghCertStore;
    }
}
