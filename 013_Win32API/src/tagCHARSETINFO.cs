/*
 * Pairs two 32-bit character set numbers with a 24-byte font signature at offsets 8 through 31.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=32)]
    public struct tagCHARSETINFO {
        
        [FieldOffset(0)]
        public uint ciCharset;
        
        [FieldOffset(4)]
        public uint ciACP;
        
        [FieldOffset(8)]
        public FONTSIGNATURE fs;
    }
}
