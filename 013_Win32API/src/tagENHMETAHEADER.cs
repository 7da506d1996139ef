/*
 * Lays out the 108-byte header of an enhanced metafile: two bounding rectangles, record and byte
 * counts, offsets to a description and a pixel format, and device sizes.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=108)]
    public struct tagENHMETAHEADER {
        
        [FieldOffset(0)]
        public uint iType;
        
        [FieldOffset(4)]
        public uint nSize;
        
        /// <summary>
        /// RECTL is 16 bytes, so rclBounds covers offsets 8 to 23 and rclFrame covers 24 to 39.
        /// </summary>
        [FieldOffset(8)]
        public RECTL rclBounds;
        
        [FieldOffset(24)]
        public RECTL rclFrame;
        
        [FieldOffset(40)]
        public uint dSignature;
        
        [FieldOffset(44)]
        public uint nVersion;
        
        [FieldOffset(48)]
        public uint nBytes;
        
        [FieldOffset(52)]
        public uint nRecords;
        
        /// <summary>
        /// nHandles and sReserved share one 4-byte slot, which keeps nDescription at offset 60.
        /// </summary>
        [FieldOffset(56)]
        public ushort nHandles;
        
        [FieldOffset(58)]
        public ushort sReserved;
        
        [FieldOffset(60)]
        public uint nDescription;
        
        [FieldOffset(64)]
        public uint offDescription;
        
        [FieldOffset(68)]
        public uint nPalEntries;
        
        [FieldOffset(72)]
        public SIZEL szlDevice;
        
        [FieldOffset(80)]
        public SIZEL szlMillimeters;
        
        [FieldOffset(88)]
        public uint cbPixelFormat;
        
        [FieldOffset(92)]
        public uint offPixelFormat;
        
        [FieldOffset(96)]
        public uint bOpenGL;
        
        /// <summary>
        /// This 8-byte SIZEL ends at exactly 108, the declared size, so the header has no trailing
        /// padding.
        /// </summary>
        [FieldOffset(100)]
        public SIZEL szlMicrometers;
    }
}
