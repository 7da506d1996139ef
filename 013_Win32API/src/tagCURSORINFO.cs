/*
 * Reports cursor state in 20 bytes: the size, flags, a cursor handle and an 8-byte screen position
 * at offsets 12 to 19.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=20)]
    public struct tagCURSORINFO {
        
        [FieldOffset(0)]
        public uint cbSize;
        
        [FieldOffset(4)]
        public uint flags;
        
        [FieldOffset(8)]
        public unsafe HICON__* hCursor;
        
        [FieldOffset(12)]
        public POINT ptScreenPos;
    }
}
