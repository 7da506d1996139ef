/*
 * Pairs a 16-byte identifier with a 16-byte variant value, which fills offsets 16 through 31.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=32)]
    public struct tagCUSTDATAITEM {
        
        [FieldOffset(0)]
        public FMTID guid;
        
        [FieldOffset(16)]
        public VARIANTARG varValue;
    }
}
