/*
 * Declares explicit-layout structs that give fixed byte layouts for native interop: two joystick
 * capability records, one with 8-bit and one with 16-bit character buffers, and a kerning pair
 * record. Each field's place comes from its FieldOffset, and the declared Size reserves the
 * trailing bytes. The types have no methods or shared state.
 */
using System.Runtime.InteropServices;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 404)]
    public struct tagJOYCAPSA
    {
        [FieldOffset(0)]
        public ushort wMid;
        [FieldOffset(2)]
        public ushort wPid;
        /// <summary>
        /// Only the first byte of a 32-byte name buffer is declared; the next field at offset 36
        /// leaves 32 bytes (4 to 36), and the other characters are reached only through the raw
        /// memory.
        /// </summary>
        [FieldOffset(4)]
        public sbyte szPname_32;
        [FieldOffset(36)]
        public uint wXmin;
        [FieldOffset(40)]
        public uint wXmax;
        [FieldOffset(44)]
        public uint wYmin;
        [FieldOffset(48)]
        public uint wYmax;
        [FieldOffset(52)]
        public uint wZmin;
        [FieldOffset(56)]
        public uint wZmax;
        [FieldOffset(60)]
        public uint wNumButtons;
        [FieldOffset(64)]
        public uint wPeriodMin;
        [FieldOffset(68)]
        public uint wPeriodMax;
        [FieldOffset(72)]
        public uint wRmin;
        [FieldOffset(76)]
        public uint wRmax;
        [FieldOffset(80)]
        public uint wUmin;
        [FieldOffset(84)]
        public uint wUmax;
        [FieldOffset(88)]
        public uint wVmin;
        [FieldOffset(92)]
        public uint wVmax;
        [FieldOffset(96)]
        public uint wCaps;
        [FieldOffset(100)]
        public uint wMaxAxes;
        [FieldOffset(104)]
        public uint wNumAxes;
        [FieldOffset(108)]
        public uint wMaxButtons;
        /// <summary>
        /// Same pattern: this single byte begins a 32-byte buffer, 112 to 144.
        /// </summary>
        [FieldOffset(112)]
        public sbyte szRegKey_32;
        /// <summary>
        /// First byte of a 260-byte buffer: the struct Size of 404 minus offset 144 gives 260.
        /// </summary>
        [FieldOffset(144)]
        public sbyte szOEMVxD_260;
    }
    [StructLayout(LayoutKind.Explicit, Size = 728)]
    public struct tagJOYCAPSW
    {
        [FieldOffset(0)]
        public ushort wMid;
        [FieldOffset(2)]
        public ushort wPid;
        /// <summary>
        /// With 16-bit characters the 32-character name takes 64 bytes (4 to 68), so every later
        /// field sits 32 bytes further on than in the 8-bit struct.
        /// </summary>
        [FieldOffset(4)]
        public ushort szPname_32;
        [FieldOffset(68)]
        public uint wXmin;
        [FieldOffset(72)]
        public uint wXmax;
        [FieldOffset(76)]
        public uint wYmin;
        [FieldOffset(80)]
        public uint wYmax;
        [FieldOffset(84)]
        public uint wZmin;
        [FieldOffset(88)]
        public uint wZmax;
        [FieldOffset(92)]
        public uint wNumButtons;
        [FieldOffset(96)]
        public uint wPeriodMin;
        [FieldOffset(100)]
        public uint wPeriodMax;
        [FieldOffset(104)]
        public uint wRmin;
        [FieldOffset(108)]
        public uint wRmax;
        [FieldOffset(112)]
        public uint wUmin;
        [FieldOffset(116)]
        public uint wUmax;
        [FieldOffset(120)]
        public uint wVmin;
        [FieldOffset(124)]
        public uint wVmax;
        [FieldOffset(128)]
        public uint wCaps;
        [FieldOffset(132)]
        public uint wMaxAxes;
        [FieldOffset(136)]
        public uint wNumAxes;
        [FieldOffset(140)]
        public uint wMaxButtons;
        [FieldOffset(144)]
        public ushort szRegKey_32;
        /// <summary>
        /// 260 characters times 2 bytes gives 520 bytes, and 208 plus 520 gives the Size of 728.
        /// </summary>
        [FieldOffset(208)]
        public ushort szOEMVxD_260;
    }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct tagKERNINGPAIR
    {
        [FieldOffset(0)]
        public ushort wFirst;
        [FieldOffset(2)]
        public ushort wSecond;
        /// <summary>
        /// 2 plus 2 plus 4 bytes fill the declared Size of 8 with no padding.
        /// </summary>
        [FieldOffset(4)]
        public int iKernAmount;
    }
}
