/*
 * Lays out a 64-byte paint record: a device context pointer, an erase flag, a 16-byte rectangle at
 * offset 8 and two more flags.
 */
using System.Runtime.InteropServices;

namespace Win32API {
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    public unsafe struct PAINTSTRUCT {
        [FieldOffset(0)]
        public HDC__* hdc;

        [FieldOffset(4)]
        public int fErase;

        [FieldOffset(8)]
        public RECT rcPaint;

        [FieldOffset(24)]
        public int fRestore;

        [FieldOffset(28)]
        public int fIncUpdate;

        /// <summary>
        /// This field names byte 32 only. Bytes 33 to 63 are unnamed and can be reached only by
        /// address from here.
        /// </summary>
        [FieldOffset(32)]
        public byte rgbReserved_32;
    }
}
