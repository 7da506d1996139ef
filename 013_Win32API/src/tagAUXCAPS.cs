/*
 * Gives ANSI and UTF-16 forms of one device capability record; only the width of the name buffer
 * differs, and that pushes each later field outward.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=48)]
    public struct tagAUXCAPSA {
        
        [FieldOffset(0)]
        public ushort wMid;
        
        [FieldOffset(2)]
        public ushort wPid;
        
        [FieldOffset(4)]
        public uint vDriverVersion;
        
        /// <summary>
        /// Only the first character is declared; the 32-byte name runs from offset 8 to 40, and the
        /// rest is reached through this field's address.
        /// </summary>
        [FieldOffset(8)]
        public sbyte szPname_32;
        
        [FieldOffset(40)]
        public ushort wTechnology;
        
        [FieldOffset(42)]
        public ushort wReserved1;
        
        [FieldOffset(44)]
        public uint dwSupport;
    }
    
    [StructLayout(LayoutKind.Explicit, Size=80)]
    public struct tagAUXCAPSW {
        [FieldOffset(0)]
        public ushort wMid;
        [FieldOffset(2)]
        public ushort wPid;
        [FieldOffset(4)]
        public uint vDriverVersion;
        /// <summary>
        /// The name is still 32 characters, but at two bytes each it spans 8 to 72, so wTechnology
        /// moves from 40 to 72.
        /// </summary>
        [FieldOffset(8)]
        public ushort szPname_32;
        [FieldOffset(72)]
        public ushort wTechnology;
        [FieldOffset(74)]
        public ushort wReserved1;
        [FieldOffset(76)]
        public uint dwSupport;
    }
}
