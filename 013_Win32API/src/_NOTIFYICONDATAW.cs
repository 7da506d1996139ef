/*
 * Wide-character twin of _NOTIFYICONDATAA, with the same header offsets and a 152-byte total.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 152)]
    public struct _NOTIFYICONDATAW
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe HWND__ * hWnd;
        [FieldOffset(8)]
        public uint uID;
        [FieldOffset(12)]
        public uint uFlags;
        [FieldOffset(16)]
        public uint uCallbackMessage;
        [FieldOffset(20)]
        public unsafe HICON__ * hIcon;
        /// <summary>
        /// Size 152 minus offset 24 leaves 128 bytes, which is 64 ushort units, reached through
        /// this field's address.
        /// </summary>
        [FieldOffset(24)]
        public ushort szTip_64;
    }
}
