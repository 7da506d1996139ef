/*
 * Three signed 16-bit fields packed with no padding into exactly 6 bytes.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 6)]
    public struct _RASTERIZER_STATUS
    {
        [FieldOffset(0)]
        public short nSize;
        [FieldOffset(2)]
        public short wFlags;
        [FieldOffset(4)]
        public short nLanguageID;
    }
}
