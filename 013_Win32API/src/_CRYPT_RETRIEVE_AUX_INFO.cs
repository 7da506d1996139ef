/*
 * A size word followed by a pointer to a FILETIME, 8 bytes in all.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct _CRYPT_RETRIEVE_AUX_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe FILETIME* pLastSyncTime;
    }
}
