/*
 * Fixed-layout copies of native Windows structures for interop, each with explicit byte offsets
 * and a total size. Every pointer field takes four bytes, so the layouts agree with native ones
 * only in a 32-bit process. The CA types share one shape: an element count followed by a pointer
 * to the first element.
 */
using System.Runtime.InteropServices;

namespace Win32API
{
    /// <summary>
    /// Eight-byte header of an access control list; AclSize is the byte size of the whole list
    /// including the entries after the header, and AceCount is how many entries there are.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct ACL
    {
        [FieldOffset(0)]
        public byte AclRevision;
        [FieldOffset(1)]
        public byte Sbz1;
        [FieldOffset(2)]
        public ushort AclSize;
        [FieldOffset(4)]
        public ushort AceCount;
        [FieldOffset(6)]
        public ushort Sbz2;
    }

    /// <summary>
    /// Explicit values because native code receives the number itself; no member is 0.
    /// </summary>
    public enum ACL_INFORMATION_CLASS
    {
        AclRevisionInformation = 1,
        AclSizeInformation = 2
    }

    /// <summary>
    /// An int and five 4-byte pointers: 4 + 5 × 4 = 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct ARRAY_INFO
    {
        [FieldOffset(0)]
        public int Dimension;
        [FieldOffset(4)]
        public unsafe uint* BufferConformanceMark;
        [FieldOffset(8)]
        public unsafe uint* BufferVarianceMark;
        [FieldOffset(12)]
        public unsafe uint* MaxCountArray;
        [FieldOffset(16)]
        public unsafe uint* OffsetArray;
        [FieldOffset(20)]
        public unsafe uint* ActualCountArray;
    }

    /// <summary>
    /// The 84 bytes end with dwReserved at offset 80; every offset after a nested struct depends on
    /// that struct's size, so resizing one means moving everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 84)]
    public struct BINDINFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe ushort* szExtraInfo;
        /// <summary>
        /// Twelve bytes are reserved here, up to grfBindInfoF at offset 20.
        /// </summary>
        [FieldOffset(8)]
        public uSTGMEDIUM stgmedData;
        [FieldOffset(20)]
        public uint grfBindInfoF;
        [FieldOffset(24)]
        public uint dwBindVerb;
        [FieldOffset(28)]
        public unsafe ushort* szCustomVerb;
        [FieldOffset(32)]
        public uint cbstgmedData;
        [FieldOffset(36)]
        public uint dwOptions;
        [FieldOffset(40)]
        public uint dwOptionsFlags;
        [FieldOffset(44)]
        public uint dwCodePage;
        /// <summary>
        /// Twelve bytes are reserved here, up to iid at offset 60.
        /// </summary>
        [FieldOffset(48)]
        public SECURITY_ATTRIBUTES securityAttributes;
        /// <summary>
        /// Sixteen bytes are reserved here, up to pUnk at offset 76.
        /// </summary>
        [FieldOffset(60)]
        public FMTID iid;
        [FieldOffset(76)]
        public unsafe IUnknown* pUnk;
        [FieldOffset(80)]
        public uint dwReserved;
    }

    /// <summary>
    /// A union: all three pointers share offset 0, and which one is valid is decided by data
    /// outside this struct.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct BINDPTR
    {
        [FieldOffset(0)]
        public unsafe FUNCDESC* lpfuncdesc;
        [FieldOffset(0)]
        public unsafe VARDESC* lpvardesc;
        [FieldOffset(0)]
        public unsafe ITypeComp* lptcomp;
    }

    /// <summary>
    /// Four 4-byte fields, 16 bytes in all; cbStruct is by Win32 convention set to that size before
    /// the struct is passed in.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct BIND_OPTS
    {
        [FieldOffset(0)]
        public uint cbStruct;
        [FieldOffset(4)]
        public uint grfFlags;
        [FieldOffset(8)]
        public uint grfMode;
        [FieldOffset(12)]
        public uint dwTickCountDeadline;
    }

    /// <summary>
    /// bmBits follows 20 bytes of integer fields, making 24.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct BITMAP
    {
        [FieldOffset(0)]
        public int bmType;
        [FieldOffset(4)]
        public int bmWidth;
        [FieldOffset(8)]
        public int bmHeight;
        [FieldOffset(12)]
        public int bmWidthBytes;
        [FieldOffset(16)]
        public ushort bmPlanes;
        [FieldOffset(18)]
        public ushort bmBitsPixel;
        [FieldOffset(20)]
        public unsafe void* bmBits;
    }

    /// <summary>
    /// A 40-byte header followed by a single color entry at offset 40, so RGBQUAD takes 4 bytes; a
    /// bitmap with more palette colors needs a buffer larger than this struct, with the extra
    /// entries after bmiColors_1.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 44)]
    public struct BITMAPINFO
    {
        [FieldOffset(0)]
        public BITMAPINFOHEADER bmiHeader;
        [FieldOffset(40)]
        public RGBQUAD bmiColors_1;
    }

    /// <summary>
    /// Ten fields filling 40 bytes; biSize is by Win32 convention set to 40.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public struct BITMAPINFOHEADER
    {
        [FieldOffset(0)]
        public uint biSize;
        [FieldOffset(4)]
        public int biWidth;
        [FieldOffset(8)]
        public int biHeight;
        [FieldOffset(12)]
        public ushort biPlanes;
        [FieldOffset(14)]
        public ushort biBitCount;
        [FieldOffset(16)]
        public uint biCompression;
        [FieldOffset(20)]
        public uint biSizeImage;
        [FieldOffset(24)]
        public int biXPelsPerMeter;
        [FieldOffset(28)]
        public int biYPelsPerMeter;
        [FieldOffset(32)]
        public uint biClrUsed;
        [FieldOffset(36)]
        public uint biClrImportant;
    }

    /// <summary>
    /// One byte per field, so the whole struct fits in a 32-bit value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct BLENDFUNCTION
    {
        [FieldOffset(0)]
        public byte BlendOp;
        [FieldOffset(1)]
        public byte BlendFlags;
        [FieldOffset(2)]
        public byte SourceConstantAlpha;
        [FieldOffset(3)]
        public byte AlphaFormat;
    }

    /// <summary>
    /// cbSize counts the bytes that pBlobData points to.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct BLOB
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe byte* pBlobData;
    }

    /// <summary>
    /// Same shape as BLOB: a byte count, then a pointer to the data.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct BSTRBLOB
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe byte* pData;
    }

    /// <summary>
    /// Size is a 2-byte short at offset 4, so the declared size of 8 leaves bytes 6 and 7 unused.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct BinaryParam
    {
        [FieldOffset(0)]
        public unsafe void* Buffer;
        [FieldOffset(4)]
        public short Size;
    }

    /// <summary>
    /// cElems counts the 2-byte short values behind pElems.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CABOOL
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe short* pElems;
    }

    /// <summary>
    /// pElems points to an array of cElems string pointers, not to the strings themselves.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CABSTR
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe ushort** pElems;
    }

    /// <summary>
    /// Each element is itself a BSTRBLOB with its own count and pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CABSTRBLOB
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe BSTRBLOB* pElems;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CAC
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe sbyte* pElems;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CACLIPDATA
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe CLIPDATA* pElems;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CACLSID
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe FMTID* pElems;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CACY
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe CY* pElems;
    }

    /// <summary>
    /// Same layout as CADBL; both hold doubles and differ only by type name.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CADATE
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe double* pElems;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct CADBL
    {
        [FieldOffset(0)]
        public uint cElems;
        [FieldOffset(4)]
        public unsafe double* pElems;
    }
}
