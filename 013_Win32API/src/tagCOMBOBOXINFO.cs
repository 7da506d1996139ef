/*
 * Reports a combo box's geometry and its three child window handles in 52 bytes.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=52)]
    public struct tagCOMBOBOXINFO {
        
        [FieldOffset(0)]
        public uint cbSize;
        
        [FieldOffset(4)]
        public RECT rcItem;
        
        /// <summary>
        /// Each RECT is 16 bytes, so rcItem spans offsets 4 to 19 and rcButton spans 20 to 35.
        /// </summary>
        [FieldOffset(20)]
        public RECT rcButton;
        
        [FieldOffset(36)]
        public uint stateButton;
        
        [FieldOffset(40)]
        public unsafe HWND__* hwndCombo;
        
        [FieldOffset(44)]
        public unsafe HWND__* hwndItem;
        
        [FieldOffset(48)]
        public unsafe HWND__* hwndList;
    }
}
