using System.Runtime.InteropServices;

namespace Win32API
{
    // The small Windows types that the fields of CertMgr.cs and Win32.cs need, 32-bit layouts like theirs.

    public struct HWND__ { public int unused; }
    /// <summary>
    /// Opaque handle targets of 4 bytes, used only through pointers.
    /// </summary>
    public struct HICON__ { public int unused; }
    public struct HINSTANCE__ { public int unused; }
    public struct HBRUSH__ { public int unused; }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct LARGE_INTEGER
    {
        [FieldOffset(0)] public uint LowPart;
        [FieldOffset(4)] public int HighPart;
        /// <summary>
        /// QuadPart overlays both halves in little-endian order. Example: QuadPart 0x100000002
        /// reads as LowPart 2, HighPart 1.
        /// </summary>
        [FieldOffset(0)] public long QuadPart;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct ULARGE_INTEGER
    {
        [FieldOffset(0)] public uint LowPart;
        [FieldOffset(4)] public uint HighPart;
        [FieldOffset(0)] public ulong QuadPart;
    }

    public struct RECT { public int left, top, right, bottom; }

    public struct SMALL_RECT { public short Left, Top, Right, Bottom; }

    /// <summary>The vt tag, the reserved words, and the 8-byte value at offset 8.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct PROPVARIANT
    {
        [FieldOffset(0)] public ushort vt;
        [FieldOffset(2)] public ushort wReserved1;
        [FieldOffset(4)] public ushort wReserved2;
        [FieldOffset(6)] public ushort wReserved3;
        /// <summary>
        /// hVal holds only values of up to 8 bytes; the vt tag says how to read them.
        /// </summary>
        [FieldOffset(8)] public long hVal;
    }

    [StructLayout(LayoutKind.Explicit, Size = 112)]
    public unsafe struct FLOATING_SAVE_AREA
    {
        [FieldOffset(0)] public uint ControlWord;
        [FieldOffset(4)] public uint StatusWord;
        [FieldOffset(8)] public uint TagWord;
        [FieldOffset(12)] public uint ErrorOffset;
        [FieldOffset(16)] public uint ErrorSelector;
        [FieldOffset(20)] public uint DataOffset;
        [FieldOffset(24)] public uint DataSelector;
        /// <summary>
        /// 80 bytes starting at 28 end at 108, where Cr0NpxState begins, giving the total size of
        /// 112.
        /// </summary>
        [FieldOffset(28)] public fixed byte RegisterArea[80];
        [FieldOffset(108)] public uint Cr0NpxState;
    }

    /// <summary>Serial port settings; fBinary … fAbortOnError are the bit fields of Flags.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public struct DCB
    {
        /// <summary>
        /// The API expects DCBlength to hold the size of this struct, 28.
        /// </summary>
        [FieldOffset(0)] public uint DCBlength;
        [FieldOffset(4)] public uint BaudRate;
        /// <summary>
        /// The fBinary … fAbortOnError bits are packed here and must be read and set with masks.
        /// </summary>
        [FieldOffset(8)] public uint Flags;
        [FieldOffset(12)] public ushort wReserved;
        [FieldOffset(14)] public ushort XonLim;
        [FieldOffset(16)] public ushort XoffLim;
        [FieldOffset(18)] public byte ByteSize;
        [FieldOffset(19)] public byte Parity;
        [FieldOffset(20)] public byte StopBits;
        [FieldOffset(21)] public sbyte XonChar;
        [FieldOffset(22)] public sbyte XoffChar;
        [FieldOffset(23)] public sbyte ErrorChar;
        [FieldOffset(24)] public sbyte EofChar;
        [FieldOffset(25)] public sbyte EvtChar;
        [FieldOffset(26)] public ushort wReserved1;
    }

    /// <summary>CRYPT_HASH_BLOB: the byte count, then the bytes.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HASH_BLOB
    {
        /// <summary>
        /// On 32-bit, the layout is 4 + 4 bytes. pbData must point to cbData bytes that stay in
        /// place for the whole call.
        /// </summary>
        public int cbData;
        public System.IntPtr pbData;
    }
}
