/*
 * A size, a sync delta time, and a count cGroup next to a pointer to 32-bit words.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct _CRYPT_URL_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwSyncDeltaTime;
        [FieldOffset(8)]
        public uint cGroup;
        [FieldOffset(12)]
        public unsafe uint* rgcGroupEntry;
    }
}
