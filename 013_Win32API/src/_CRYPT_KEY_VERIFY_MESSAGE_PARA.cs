/*
 * Three 32-bit words: a size, an encoding type and a provider handle held as a uint.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct _CRYPT_KEY_VERIFY_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgEncodingType;
        [FieldOffset(8)]
        public uint hCryptProv;
    }
}
