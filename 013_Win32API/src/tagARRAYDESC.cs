/*
 * Describes an array type in 20 bytes: an element type, a dimension count and one bound record.
 */
namespace Win32API {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Explicit, Size=20)]
    public struct tagARRAYDESC {
        
        [FieldOffset(0)]
        public TYPEDESC tdescElem;
        
        /// <summary>
        /// cDims takes two bytes, and offsets 10 and 11 are padding so that rgbounds_1 starts at
        /// 12.
        /// </summary>
        [FieldOffset(8)]
        public ushort cDims;
        
        [FieldOffset(12)]
        public SAFEARRAYBOUND rgbounds_1;
    }
}
