/*
 * A fixed 136-byte block of small header fields followed by an inline narrow path buffer.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 136)]
    public struct _OFSTRUCT
    {
        [FieldOffset(0)]
        public byte cBytes;
        [FieldOffset(1)]
        public byte fFixedDisk;
        [FieldOffset(2)]
        public ushort nErrCode;
        [FieldOffset(4)]
        public ushort Reserved1;
        [FieldOffset(6)]
        public ushort Reserved2;
        /// <summary>
        /// Bytes 8–135 belong to the buffer: 128 sbytes, of which only the first is named.
        /// </summary>
        [FieldOffset(8)]
        public sbyte szPathName_128;
    }
}
