/*
 * Lays out a 40-byte message box request whose strings are ANSI byte pointers (sbyte*), at the
 * same offsets as MSGBOXPARAMSW. The pointers are spaced 4 bytes apart, which fits a 32-bit
 * process.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public unsafe struct MSGBOXPARAMSA {
        /// <summary>
        /// Expected to be set to the structure size, 40, before the record is passed on.
        /// </summary>
        [FieldOffset(0)]
        public uint cbSize;

        [FieldOffset(4)]
        public HWND__* hwndOwner;

        [FieldOffset(8)]
        public HINSTANCE__* hInstance;

        [FieldOffset(12)]
        public sbyte* lpszText;

        [FieldOffset(16)]
        public sbyte* lpszCaption;

        [FieldOffset(20)]
        public uint dwStyle;

        [FieldOffset(24)]
        public sbyte* lpszIcon;

        [FieldOffset(28)]
        public uint dwContextHelpId;

        /// <summary>
        /// Held as an untyped pointer, so any callback has to be supplied as a raw function
        /// address.
        /// </summary>
        [FieldOffset(32)]
        public void* lpfnMsgBoxCallback;

        [FieldOffset(36)]
        public uint dwLanguageId;
    }
}
