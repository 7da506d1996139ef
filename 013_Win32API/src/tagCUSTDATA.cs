/*
 * Heads an array of cCustData tagCUSTDATAITEM entries; at 32 bytes each, entry 2 starts 64 bytes
 * past prgCustData.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct tagCUSTDATA {
        
        [FieldOffset(0)]
        public uint cCustData;
        
        [FieldOffset(4)]
        public unsafe tagCUSTDATAITEM* prgCustData;
    }
}
