/*
 * Gives ANSI and UTF-16 forms of a 40-byte find-and-replace record; they are identical except that
 * the text and template pointers use one-byte or two-byte characters. The pointers sit 4 bytes
 * apart, so the offsets fit a 32-bit process only.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=40)]
    public struct tagFINDREPLACEA {
        
        [FieldOffset(0)]
        public uint lStructSize;
        
        [FieldOffset(4)]
        public unsafe HWND__* hwndOwner;
        
        [FieldOffset(8)]
        public unsafe HINSTANCE__* hInstance;
        
        [FieldOffset(12)]
        public uint Flags;
        
        /// <summary>
        /// Holds only the address of a buffer the caller owns, not the search text itself.
        /// </summary>
        [FieldOffset(16)]
        public unsafe sbyte* lpstrFindWhat;
        
        [FieldOffset(20)]
        public unsafe sbyte* lpstrReplaceWith;
        
        /// <summary>
        /// Both buffer lengths are 16-bit, so each is capped at 65535, and together they fill the
        /// 4-byte slot at 24 to 27.
        /// </summary>
        [FieldOffset(24)]
        public ushort wFindWhatLen;
        
        [FieldOffset(26)]
        public ushort wReplaceWithLen;
        
        [FieldOffset(28)]
        public int lCustData;
        
        [FieldOffset(32)]
        public unsafe void* lpfnHook;
        
        [FieldOffset(36)]
        public unsafe sbyte* lpTemplateName;
    }
    
    [StructLayout(LayoutKind.Explicit, Size=40)]
    public struct tagFINDREPLACEW {
        [FieldOffset(0)]
        public uint lStructSize;
        [FieldOffset(4)]
        public unsafe HWND__* hwndOwner;
        [FieldOffset(8)]
        public unsafe HINSTANCE__* hInstance;
        [FieldOffset(12)]
        public uint Flags;
        /// <summary>
        /// These are the same slots as in the ANSI form, but the buffers hold two-byte characters.
        /// </summary>
        [FieldOffset(16)]
        public unsafe ushort* lpstrFindWhat;
        [FieldOffset(20)]
        public unsafe ushort* lpstrReplaceWith;
        [FieldOffset(24)]
        public ushort wFindWhatLen;
        [FieldOffset(26)]
        public ushort wReplaceWithLen;
        [FieldOffset(28)]
        public int lCustData;
        [FieldOffset(32)]
        public unsafe void* lpfnHook;
        [FieldOffset(36)]
        public unsafe ushort* lpTemplateName;
    }
}
