/*
 * Packs one keyboard accelerator into 6 bytes; byte 1 is padding so that key lands on an even
 * offset.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=6)]
    public struct tagACCEL {
        [FieldOffset(0)]
        public byte fVirt;
        [FieldOffset(2)]
        public ushort key;
        [FieldOffset(4)]
        public ushort cmd;
    }
}
