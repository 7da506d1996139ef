/*
 * A fixed 88-byte block of header fields followed by an inline buffer of narrow characters.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 88)]
    public struct _NOTIFYICONDATAA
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
        /// Only the first byte is named; Size 88 minus offset 24 leaves 64 bytes, so the rest of
        /// the buffer is reached by taking this field's address.
        /// </summary>
        [FieldOffset(24)]
        public sbyte szTip_64;
    }
}
