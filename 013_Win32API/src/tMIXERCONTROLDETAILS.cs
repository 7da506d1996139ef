/*
 * Describes a detail request for one mixer control in 24 bytes and points to a separate buffer
 * whose element size is cbDetails.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=24)]
    public struct tMIXERCONTROLDETAILS {
        
        [FieldOffset(0)]
        public uint cbStruct;
        
        [FieldOffset(4)]
        public uint dwControlID;
        
        [FieldOffset(8)]
        public uint cChannels;
        
        [FieldOffset(12)]
        public unsafe HWND__* hwndOwner;
        
        /// <summary>
        /// This field shares offset 12 with hwndOwner, so writing either one overwrites the other.
        /// </summary>
        [FieldOffset(12)]
        public uint cMultipleItems;
        
        [FieldOffset(16)]
        public uint cbDetails;
        
        [FieldOffset(20)]
        public unsafe void* paDetails;
    }
}
