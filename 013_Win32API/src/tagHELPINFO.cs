/*
 * Describes a help request in 28 bytes, with an untyped item handle at offset 12 and an 8-byte
 * mouse position at 20 to 27.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=28)]
    public struct tagHELPINFO {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public int iContextType;
        [FieldOffset(8)]
        public int iCtrlId;
        [FieldOffset(12)]
        public unsafe void* hItemHandle;
        [FieldOffset(16)]
        public uint dwContextId;
        [FieldOffset(20)]
        public POINT MousePos;
    }
}
