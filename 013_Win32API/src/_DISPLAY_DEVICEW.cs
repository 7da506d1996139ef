/*
 * Wide-character form of the display-device record, where each buffer takes twice the bytes, 840
 * in all.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 840)]
    public struct _DISPLAY_DEVICEW
    {
        [FieldOffset(0)]
        public uint cb;
        /// <summary>
        /// Only the first UTF-16 unit is declared. 32 units take bytes 4 to 67, and each 128-unit
        /// buffer takes 256 bytes, so 328 plus 256 gives 584.
        /// </summary>
        [FieldOffset(4)]
        public ushort DeviceName_32;
        [FieldOffset(68)]
        public ushort DeviceString_128;
        [FieldOffset(324)]
        public uint StateFlags;
        [FieldOffset(328)]
        public ushort DeviceID_128;
        [FieldOffset(584)]
        public ushort DeviceKey_128;
    }
}
