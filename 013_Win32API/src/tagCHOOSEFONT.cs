/*
 * Gives ANSI and UTF-16 forms of a 60-byte font dialog record with identical offsets. They differ
 * only in what the pointers point to: LOGFONTA or LOGFONTW for lpLogFont, and one-byte or two-byte
 * characters for lpTemplateName and lpszStyle. The pointers sit 4 bytes apart, so the layout holds
 * only in a 32-bit process.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=60)]
    public struct tagCHOOSEFONTA {
        
        [FieldOffset(0)]
        public uint lStructSize;
        
        [FieldOffset(4)]
        public unsafe HWND__* hwndOwner;
        
        [FieldOffset(8)]
        public unsafe HDC__* hDC;
        
        /// <summary>
        /// Points to a separate LOGFONTA; this record holds only its address, not the font data.
        /// </summary>
        [FieldOffset(12)]
        public unsafe LOGFONTA* lpLogFont;
        
        /// <summary>
        /// Measured in tenths of a point, so 120 means 12 points.
        /// </summary>
        [FieldOffset(16)]
        public int iPointSize;
        
        [FieldOffset(20)]
        public uint Flags;
        
        [FieldOffset(24)]
        public uint rgbColors;
        
        [FieldOffset(28)]
        public int lCustData;
        
        [FieldOffset(32)]
        public unsafe void* lpfnHook;
        
        [FieldOffset(36)]
        public unsafe sbyte* lpTemplateName;
        
        [FieldOffset(40)]
        public unsafe HINSTANCE__* hInstance;
        
        [FieldOffset(44)]
        public unsafe sbyte* lpszStyle;
        
        [FieldOffset(48)]
        public ushort nFontType;
        
        /// <summary>
        /// Two padding bytes after the 2-byte nFontType keep nSizeMin on a 4-byte boundary at
        /// offset 52.
        /// </summary>
        [FieldOffset(50)]
        public ushort ___MISSING_ALIGNMENT__;
        
        [FieldOffset(52)]
        public int nSizeMin;
        
        [FieldOffset(56)]
        public int nSizeMax;
    }
    [StructLayout(LayoutKind.Explicit, Size=60)]
    public struct tagCHOOSEFONTW {
        [FieldOffset(0)]
        public uint lStructSize;
        [FieldOffset(4)]
        public unsafe HWND__* hwndOwner;
        [FieldOffset(8)]
        public unsafe HDC__* hDC;
        [FieldOffset(12)]
        public unsafe LOGFONTW* lpLogFont;
        [FieldOffset(16)]
        public int iPointSize;
        [FieldOffset(20)]
        public uint Flags;
        [FieldOffset(24)]
        public uint rgbColors;
        [FieldOffset(28)]
        public int lCustData;
        [FieldOffset(32)]
        public unsafe void* lpfnHook;
        [FieldOffset(36)]
        public unsafe ushort* lpTemplateName;
        [FieldOffset(40)]
        public unsafe HINSTANCE__* hInstance;
        [FieldOffset(44)]
        public unsafe ushort* lpszStyle;
        [FieldOffset(48)]
        public ushort nFontType;
        /// <summary>
        /// This is the same padding as in the ANSI form; removing it would shift nSizeMin and
        /// nSizeMax two bytes off their offsets.
        /// </summary>
        [FieldOffset(50)]
        public ushort ___MISSING_ALIGNMENT__;
        [FieldOffset(52)]
        public int nSizeMin;
        [FieldOffset(56)]
        public int nSizeMax;
    }
}
