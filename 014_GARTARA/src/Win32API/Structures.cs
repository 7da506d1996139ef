/*
 * Declares explicit-layout interop structures that reproduce native memory layouts byte for byte,
 * with FieldOffset on each field and a fixed Size on each struct. Pointer fields take 4 bytes, as
 * the offsets after them show, so the layouts match a 32-bit process.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32API
{
    /// <summary>
    /// Eight-byte header: two single bytes, then three 16-bit fields at offsets 2, 4 and 6.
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
    /// AclSizeInformation takes the implicit next value, 2.
    /// </summary>
    public enum ACL_INFORMATION_CLASS
{
    AclRevisionInformation = 1,
    AclSizeInformation,
}
    /// <summary>
    /// Dimension plus five pointers at 4-byte steps: 4 + 5 × 4 = 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct ARRAY_INFO
{
    [FieldOffset(0)]
    public Int32     Dimension;
    [FieldOffset(4)]
    public uint * BufferConformanceMark;
    [FieldOffset(8)]
    public uint * BufferVarianceMark;
    [FieldOffset(12)]
    public uint * MaxCountArray;
    [FieldOffset(16)]
    public uint * OffsetArray;
    [FieldOffset(20)]
    public uint * ActualCountArray;
}
    /// <summary>
    /// The embedded structs are sized by the gaps between offsets: stgmedData spans 8 to 20,
    /// securityAttributes 48 to 60 and iid 60 to 76; the last field ends at 84.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 84)]
    public unsafe struct BINDINFO
{
    [FieldOffset(0)]
    public UInt32       cbSize;
    [FieldOffset(4)]
    public ushort *      szExtraInfo;
    [FieldOffset(8)]
    public uSTGMEDIUM    stgmedData;
    [FieldOffset(20)]
    public UInt32       grfBindInfoF;
    [FieldOffset(24)]
    public UInt32       dwBindVerb;
    [FieldOffset(28)]
    public ushort *      szCustomVerb;
    [FieldOffset(32)]
    public UInt32       cbstgmedData;
    [FieldOffset(36)]
    public UInt32       dwOptions;
    [FieldOffset(40)]
    public UInt32       dwOptionsFlags;
    [FieldOffset(44)]
    public UInt32       dwCodePage;
    [FieldOffset(48)]
    public SECURITY_ATTRIBUTES securityAttributes;
    [FieldOffset(60)]
    public FMTID       iid;
    [FieldOffset(76)]
    public IUnknown * pUnk;
    [FieldOffset(80)]
    public UInt32       dwReserved;
}
    /// <summary>
    /// A union: all three pointers share offset 0, so writing one overwrites the others and only
    /// the kind the caller expects is meaningful.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct BINDPTR
{
    [FieldOffset(0)]
    public FUNCDESC * lpfuncdesc;
    [FieldOffset(0)]
    public VARDESC * lpvardesc;
    [FieldOffset(0)]
    public ITypeComp * lptcomp;
}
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
    /// bmBits starts at 20, and its 4 bytes end at the declared Size of 24.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
public unsafe struct BITMAP
{
    [FieldOffset(0)]
    public Int32   bmType;
    [FieldOffset(4)]
    public Int32   bmWidth;
    [FieldOffset(8)]
    public Int32   bmHeight;
    [FieldOffset(12)]
    public Int32   bmWidthBytes;
    [FieldOffset(16)]
    public ushort bmPlanes;
    [FieldOffset(18)]
    public ushort bmBitsPixel;
    [FieldOffset(20)]
    public void * bmBits;
}
    /// <summary>
    /// Size 44 leaves exactly four bytes after the 40-byte header for one color entry.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 44)]
public unsafe struct BITMAPINFO
{
    [FieldOffset(0)]
    public BITMAPINFOHEADER bmiHeader;
    [FieldOffset(40)]
    public RGBQUAD bmiColors_1;
}
    [StructLayout(LayoutKind.Explicit, Size = 40)]
public struct BITMAPINFOHEADER
{
    [FieldOffset(0)]
    public uint      biSize;
    [FieldOffset(4)]
    public Int32   biWidth;
    [FieldOffset(8)]
    public Int32   biHeight;
    [FieldOffset(12)]
        public ushort biPlanes;
    [FieldOffset(14)]
        public ushort biBitCount;
    [FieldOffset(16)]
    public uint      biCompression;
    [FieldOffset(20)]
    public uint      biSizeImage;
    [FieldOffset(24)]
    public Int32   biXPelsPerMeter;
    [FieldOffset(28)]
    public Int32   biYPelsPerMeter;
    [FieldOffset(32)]
    public uint      biClrUsed;
    [FieldOffset(36)]
    public uint      biClrImportant;
}

    /// <summary>
    /// Four single-byte fields packed with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
public struct BLENDFUNCTION
{
    [FieldOffset(0)]
    public Byte BlendOp;
    [FieldOffset(1)]
    public Byte BlendFlags;
    [FieldOffset(2)]
    public Byte SourceConstantAlpha;
    [FieldOffset(3)]
    public Byte AlphaFormat;
}
    /// <summary>
    /// Byte count followed by a pointer to that many bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct BLOB
{
    [FieldOffset(0)]
    public uint   cbSize;
    [FieldOffset(4)]
    public byte * pBlobData;
}
    [StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct BSTRBLOB
{
    [FieldOffset(0)]
    public uint cbSize;
    [FieldOffset(4)]
    public byte * pData;
}
    /// <summary>
    /// Size is a 16-bit field at offset 4; the declared 8 bytes leave two bytes of padding after
    /// it.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct BinaryParam
{
    [FieldOffset(0)]
    public void * Buffer;
    [FieldOffset(4)]
    public short Size;
}
    /// <summary>
    /// Counted array: cElems followed by a pointer to that many elements, here each 16 bits wide.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct CABOOL
{
    [FieldOffset(0)]
    public uint cElems;
    [FieldOffset(4)]
    public short * pElems;
}
    /// <summary>
    /// pElems points to an array of cElems pointers to 16-bit character strings.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct CABSTR
{
    [FieldOffset(0)]
    public uint     cElems;
    [FieldOffset(4)]
    public ushort ** pElems;
}
    /// <summary>
    /// pElems points to cElems BSTRBLOB entries of 8 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct CABSTRBLOB
{
    [FieldOffset(0)]
    public uint       cElems;
    [FieldOffset(4)]
    public BSTRBLOB * pElems;
}
}
