/*
 * Places seven single-byte fields at offsets 0 through 6 of an 8-byte block, the same layout as
 * nested_smpte, so bytes of one read correctly as the other.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct mmtime_tag____unnamed____unnamed {
        [FieldOffset(0)]
        public byte hour;
        [FieldOffset(1)]
        public byte min;
        [FieldOffset(2)]
        public byte sec;
        [FieldOffset(3)]
        public byte frame;
        [FieldOffset(4)]
        public byte fps;
        [FieldOffset(5)]
        public byte dummy;
        [FieldOffset(6)]
        public byte pad_2;
    }
}
