/*
 * Lays out a 40-byte pixel format description: a size and a version, a flags word, twenty one-byte
 * counts and type codes at offsets 8 to 27, then three 4-byte masks. Every field has a fixed width
 * and none is a pointer, so the layout is the same in 32-bit and 64-bit processes.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public struct PIXELFORMATDESCRIPTOR {
        /// <summary>
        /// Expected to hold the structure size, 40.
        /// </summary>
        [FieldOffset(0)]
        public ushort nSize;

        [FieldOffset(2)]
        public ushort nVersion;

        [FieldOffset(4)]
        public uint dwFlags;

        [FieldOffset(8)]
        public byte iPixelType;

        [FieldOffset(9)]
        public byte cColorBits;

        [FieldOffset(10)]
        public byte cRedBits;

        /// <summary>
        /// Each Shift byte gives the bit at which its channel starts within a pixel. For example,
        /// cRedBits 8 with cRedShift 16 puts red at ((1 &lt;&lt; 8) - 1) &lt;&lt; 16 = 0x00FF0000.
        /// </summary>
        [FieldOffset(11)]
        public byte cRedShift;

        [FieldOffset(12)]
        public byte cGreenBits;

        [FieldOffset(13)]
        public byte cGreenShift;

        [FieldOffset(14)]
        public byte cBlueBits;

        [FieldOffset(15)]
        public byte cBlueShift;

        [FieldOffset(16)]
        public byte cAlphaBits;

        [FieldOffset(17)]
        public byte cAlphaShift;

        [FieldOffset(18)]
        public byte cAccumBits;

        [FieldOffset(19)]
        public byte cAccumRedBits;

        [FieldOffset(20)]
        public byte cAccumGreenBits;

        [FieldOffset(21)]
        public byte cAccumBlueBits;

        [FieldOffset(22)]
        public byte cAccumAlphaBits;

        [FieldOffset(23)]
        public byte cDepthBits;

        [FieldOffset(24)]
        public byte cStencilBits;

        [FieldOffset(25)]
        public byte cAuxBuffers;

        [FieldOffset(26)]
        public byte iLayerType;

        [FieldOffset(27)]
        public byte bReserved;

        [FieldOffset(28)]
        public uint dwLayerMask;

        [FieldOffset(32)]
        public uint dwVisibleMask;

        [FieldOffset(36)]
        public uint dwDamageMask;
    }
}
