/*
 * Native display-device record of 424 bytes with four fixed-size 8-bit character buffers.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 424)]
    public struct _DISPLAY_DEVICEA
    {
        [FieldOffset(0)]
        public uint cb;
        /// <summary>
        /// Only the first byte is declared, and the 32-byte buffer from 4 to 35 is reached through
        /// this field's address. The 128-byte buffers likewise end at 164, 296 and 424.
        /// </summary>
        [FieldOffset(4)]
        public sbyte DeviceName_32;
        [FieldOffset(36)]
        public sbyte DeviceString_128;
        [FieldOffset(164)]
        public uint StateFlags;
        [FieldOffset(168)]
        public sbyte DeviceID_128;
        [FieldOffset(296)]
        public sbyte DeviceKey_128;
    }
}
