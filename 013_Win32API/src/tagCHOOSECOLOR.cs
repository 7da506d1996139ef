/*
 * Gives ANSI and UTF-16 forms of a 36-byte color dialog record; they differ only in whether
 * lpTemplateName points to one-byte or two-byte characters. Each pointer takes 4 bytes, so these
 * offsets fit a 32-bit process only.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=36)]
    public struct tagCHOOSECOLORA {
        
        /// <summary>
        /// By Win32 convention the caller sets this to the record's byte size, 36, before passing
        /// the record in.
        /// </summary>
        [FieldOffset(0)]
        public uint lStructSize;
        
        [FieldOffset(4)]
        public unsafe HWND__* hwndOwner;
        
        [FieldOffset(8)]
        public unsafe HWND__* hInstance;
        
        /// <summary>
        /// Holds a COLORREF laid out as 0x00BBGGRR, so pure red reads 0x000000FF.
        /// </summary>
        [FieldOffset(12)]
        public uint rgbResult;
        
        /// <summary>
        /// Holds only the address of the custom color storage, not the colors themselves.
        /// </summary>
        [FieldOffset(16)]
        public unsafe uint* lpCustColors;
        
        [FieldOffset(20)]
        public uint Flags;
        
        [FieldOffset(24)]
        public int lCustData;
        
        [FieldOffset(28)]
        public unsafe void* lpfnHook;
        
        [FieldOffset(32)]
        public unsafe sbyte* lpTemplateName;
    }
    
    [StructLayout(LayoutKind.Explicit, Size=36)]
    public struct tagCHOOSECOLORW {
        
        [FieldOffset(0)]
        public uint lStructSize;
        
        [FieldOffset(4)]
        public unsafe HWND__* hwndOwner;
        
        [FieldOffset(8)]
        public unsafe HWND__* hInstance;
        
        [FieldOffset(12)]
        public uint rgbResult;
        
        [FieldOffset(16)]
        public unsafe uint* lpCustColors;
        
        [FieldOffset(20)]
        public uint Flags;
        
        [FieldOffset(24)]
        public int lCustData;
        
        [FieldOffset(28)]
        public unsafe void* lpfnHook;
        
        [FieldOffset(32)]
        public unsafe ushort* lpTemplateName;
    }
}
