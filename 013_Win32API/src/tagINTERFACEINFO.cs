/*
 * Holds an interface pointer, its 16-byte identifier at offsets 4 to 19 and a method number; bytes
 * 22 and 23 are padding.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=24)]
    public struct tagINTERFACEINFO {
        
        [FieldOffset(0)]
        public unsafe IUnknown* pUnk;
        
        [FieldOffset(4)]
        public FMTID iid;
        
        [FieldOffset(20)]
        public ushort wMethod;
    }
}
