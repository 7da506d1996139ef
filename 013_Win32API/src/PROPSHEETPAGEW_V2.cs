/*
 * Lays out the same 48-byte page description as PROPSHEETPAGEA_V2, but with UTF-16 strings.
 * Offsets 12 and 16 each hold two overlapping fields, and dwFlags chooses which one to read. All
 * the pointers are 4 bytes apart.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct PROPSHEETPAGEW_V2 {
        /// <summary>
        /// Expected to hold the structure size, 48 here.
        /// </summary>
        [FieldOffset(0)]
        public uint dwSize;

        [FieldOffset(4)]
        public uint dwFlags;

        [FieldOffset(8)]
        public HINSTANCE__* hInstance;

        [FieldOffset(12)]
        public ushort* pszTemplate;

        [FieldOffset(12)]
        public DLGTEMPLATE* pResource;

        [FieldOffset(16)]
        public HICON__* hIcon;

        [FieldOffset(16)]
        public ushort* pszIcon;

        [FieldOffset(20)]
        public ushort* pszTitle;

        [FieldOffset(24)]
        public void* pfnDlgProc;

        [FieldOffset(28)]
        public int lParam;

        [FieldOffset(32)]
        public void* pfnCallback;

        [FieldOffset(36)]
        public uint* pcRefParent;

        [FieldOffset(40)]
        public ushort* pszHeaderTitle;

        [FieldOffset(44)]
        public ushort* pszHeaderSubTitle;
    }
}
