/*
 * Carries tab and margin settings in and a drawn-character count out through uiLengthDrawn, all in
 * 20 bytes.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=20)]
    public struct tagDRAWTEXTPARAMS {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public int iTabLength;
        [FieldOffset(8)]
        public int iLeftMargin;
        [FieldOffset(12)]
        public int iRightMargin;
        [FieldOffset(16)]
        public uint uiLengthDrawn;
    }
}
