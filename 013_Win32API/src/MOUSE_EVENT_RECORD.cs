/*
 * Lays out a 16-byte mouse event record: a position in the first 4 bytes, then button, control-key
 * and event-flag words. It has no pointers, so its size is the same in 32-bit and 64-bit
 * processes.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct MOUSE_EVENT_RECORD {
        [FieldOffset(0)]
        public COORD dwMousePosition;

        [FieldOffset(4)]
        public uint dwButtonState;

        [FieldOffset(8)]
        public uint dwControlKeyState;

        [FieldOffset(12)]
        public uint dwEventFlags;
    }
}
