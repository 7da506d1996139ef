/*
 * Native verify-message parameters: a size, an encoding word and a provider handle, then an
 * untyped callback pointer and its untyped argument pointer.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    public struct _CRYPT_VERIFY_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgAndCertEncodingType;
        [FieldOffset(8)]
        public uint hCryptProv;
        [FieldOffset(12)]
        public unsafe void* pfnGetSignerCertificate;
        [FieldOffset(16)]
        public unsafe void* pvGetArg;
    }
}
