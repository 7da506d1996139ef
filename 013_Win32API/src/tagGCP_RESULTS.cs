/*
 * Gives ANSI and UTF-16 forms of a 36-byte record of output buffers for character placement. Only
 * lpOutString changes type; lpClass stays single-byte and lpGlyphs stays 16-bit in both forms.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=36)]
    public struct tagGCP_RESULTSA {
        
        [FieldOffset(0)]
        public uint lStructSize;
        
        /// <summary>
        /// Six 4-byte pointers fill offsets 4 to 27, ahead of the counts at 28 and 32.
        /// </summary>
        [FieldOffset(4)]
        public unsafe sbyte* lpOutString;
        
        [FieldOffset(8)]
        public unsafe uint* lpOrder;
        
        [FieldOffset(12)]
        public unsafe int* lpDx;
        
        [FieldOffset(16)]
        public unsafe int* lpCaretPos;
        
        [FieldOffset(20)]
        public unsafe sbyte* lpClass;
        
        /// <summary>
        /// Like the other pointers, this holds only the address of a separate array, not the glyphs
        /// themselves.
        /// </summary>
        [FieldOffset(24)]
        public unsafe ushort* lpGlyphs;
        
        [FieldOffset(28)]
        public uint nGlyphs;
        
        [FieldOffset(32)]
        public int nMaxFit;
    }
    
    [StructLayout(LayoutKind.Explicit, Size=36)]
    public struct tagGCP_RESULTSW {
        
        [FieldOffset(0)]
        public uint lStructSize;
        
        [FieldOffset(4)]
        public unsafe ushort* lpOutString;
        
        [FieldOffset(8)]
        public unsafe uint* lpOrder;
        
        [FieldOffset(12)]
        public unsafe int* lpDx;
        
        [FieldOffset(16)]
        public unsafe int* lpCaretPos;
        
        [FieldOffset(20)]
        public unsafe sbyte* lpClass;
        
        [FieldOffset(24)]
        public unsafe ushort* lpGlyphs;
        
        [FieldOffset(28)]
        public uint nGlyphs;
        
        [FieldOffset(32)]
        public int nMaxFit;
    }
}
