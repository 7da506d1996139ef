/*
 * A two-byte union in which AsciiChar overlays the low byte of UnicodeChar on little-endian
 * layout, so writing it leaves the high byte unchanged.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 2)]
    public struct _KEY_EVENT_RECORD____unnamed
    {
        [FieldOffset(0)]
        public ushort UnicodeChar;
        [FieldOffset(0)]
        public sbyte AsciiChar;
    }
}
