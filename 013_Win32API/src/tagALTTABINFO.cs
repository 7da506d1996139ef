/*
 * Describes a grid in 40 bytes: item count, columns and rows, the focused column and row, item
 * width and height, and a start point.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=40)]
    public struct tagALTTABINFO {
        
        [FieldOffset(0)]
        public uint cbSize;
        
        [FieldOffset(4)]
        public int cItems;
        
        [FieldOffset(8)]
        public int cColumns;
        
        [FieldOffset(12)]
        public int cRows;
        
        [FieldOffset(16)]
        public int iColFocus;
        
        [FieldOffset(20)]
        public int iRowFocus;
        
        [FieldOffset(24)]
        public int cxItem;
        
        [FieldOffset(28)]
        public int cyItem;
        
        /// <summary>
        /// The 8-byte POINT fills offsets 32 through 39, which brings the total to 40.
        /// </summary>
        [FieldOffset(32)]
        public POINT ptStart;
    }
}
