/*
 * Lays several 32-bit readings and two small nested layouts over the same 8 bytes. Only one member
 * is meaningful at a time, so a reader must know which member was written last.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct mmtime_tag____unnamed {
        [FieldOffset(0)]
        public uint ms;
        [FieldOffset(0)]
        public uint sample;
        [FieldOffset(0)]
        public uint cb;
        [FieldOffset(0)]
        public uint ticks;
        [FieldOffset(0)]
        public mmtime_tag____unnamed.nested_smpte smpte;
        [FieldOffset(0)]
        public mmtime_tag____unnamed.nested_midi midi;
        
        [StructLayout(LayoutKind.Explicit, Size=4)]
        public struct nested_midi {
            [FieldOffset(0)]
            public uint songptrpos;
        }
        
        /// <summary>
        /// Seven one-byte fields fill offsets 0 through 6, and byte 7 is padding that brings the
        /// struct to its declared size of 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size=8)]
        public struct nested_smpte {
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
}
