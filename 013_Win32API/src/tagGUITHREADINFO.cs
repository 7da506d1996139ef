/*
 * Reports a GUI thread's state in 48 bytes: flags, six window handles at offsets 8 to 31, and a
 * caret rectangle.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=48)]
    public struct tagGUITHREADINFO {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint flags;
        [FieldOffset(8)]
        public unsafe HWND__* hwndActive;
        [FieldOffset(12)]
        public unsafe HWND__* hwndFocus;
        [FieldOffset(16)]
        public unsafe HWND__* hwndCapture;
        [FieldOffset(20)]
        public unsafe HWND__* hwndMenuOwner;
        [FieldOffset(24)]
        public unsafe HWND__* hwndMoveSize;
        [FieldOffset(28)]
        public unsafe HWND__* hwndCaret;
        /// <summary>
        /// The 16-byte RECT fills offsets 32 to 47, which ends the record at its declared size.
        /// </summary>
        [FieldOffset(32)]
        public RECT rcCaret;
    }
}
