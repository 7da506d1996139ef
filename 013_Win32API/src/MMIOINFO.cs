/*
 * Lays out a 72-byte buffered I/O state record: flags, a callback pointer, buffer pointers and
 * offsets, two reserved words and a handle. Each pointer is followed by the next field 4 bytes
 * later, so these offsets fit only where pointers are 4 bytes wide.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    public unsafe struct MMIOINFO {
        [FieldOffset(0)]
        public uint dwFlags;

        [FieldOffset(4)]
        public uint fccIOProc;

        [FieldOffset(8)]
        public void* pIOProc;

        [FieldOffset(12)]
        public uint wErrorRet;

        [FieldOffset(16)]
        public HTASK__* htask;

        [FieldOffset(20)]
        public int cchBuffer;

        [FieldOffset(24)]
        public sbyte* pchBuffer;

        [FieldOffset(28)]
        public sbyte* pchNext;

        [FieldOffset(32)]
        public sbyte* pchEndRead;

        [FieldOffset(36)]
        public sbyte* pchEndWrite;

        [FieldOffset(40)]
        public int lBufOffset;

        [FieldOffset(44)]
        public int lDiskOffset;

        /// <summary>
        /// This field names bytes 48 to 51 only. Bytes 52 to 59 have no field of their own and can
        /// be reached only by address from here.
        /// </summary>
        [FieldOffset(48)]
        public uint adwInfo_3;

        [FieldOffset(60)]
        public uint dwReserved1;

        [FieldOffset(64)]
        public uint dwReserved2;

        [FieldOffset(68)]
        public HMMIO__* hmmio;
    }
}
