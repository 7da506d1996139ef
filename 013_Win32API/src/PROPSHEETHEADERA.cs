/*
 * Lays out a 52-byte property sheet request with ANSI strings. Five offsets each carry two fields:
 * a handle or a number, or else a string or page pointer. Writing one of the pair overwrites the
 * other, and dwFlags tells the receiver which one to read.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 52)]
    public unsafe struct PROPSHEETHEADERA {
        /// <summary>
        /// Expected to hold the structure size, 52 for this layout.
        /// </summary>
        [FieldOffset(0)]
        public uint dwSize;

        [FieldOffset(4)]
        public uint dwFlags;

        [FieldOffset(8)]
        public HWND__* hwndParent;

        [FieldOffset(12)]
        public HINSTANCE__* hInstance;

        [FieldOffset(16)]
        public HICON__* hIcon;

        [FieldOffset(16)]
        public sbyte* pszIcon;

        [FieldOffset(20)]
        public sbyte* pszCaption;

        [FieldOffset(24)]
        public uint nPages;

        [FieldOffset(28)]
        public uint nStartPage;

        [FieldOffset(28)]
        public sbyte* pStartPage;

        /// <summary>
        /// Shares its 4 bytes with phpage, so it holds either an array of nPages page descriptions
        /// or an array of page handles.
        /// </summary>
        [FieldOffset(32)]
        public PROPSHEETPAGEA_V2* ppsp;

        [FieldOffset(32)]
        public _PSP** phpage;

        [FieldOffset(36)]
        public void* pfnCallback;

        [FieldOffset(40)]
        public HBITMAP__* hbmWatermark;

        [FieldOffset(40)]
        public sbyte* pszbmWatermark;

        [FieldOffset(44)]
        public HPALETTE__* hplWatermark;

        [FieldOffset(48)]
        public HBITMAP__* hbmHeader;

        [FieldOffset(48)]
        public sbyte* pszbmHeader;
    }
}
