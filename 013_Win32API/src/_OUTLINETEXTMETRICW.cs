/*
 * Wide counterpart of _OUTLINETEXTMETRICA, 216 bytes long. It embeds a TEXTMETRICW, which takes 60
 * bytes instead of 56, so every field from otmFiller on sits 4 bytes later than in the narrow
 * form; for example, otmfsSelection is at 76 instead of 72.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 216)]
    public struct _OUTLINETEXTMETRICW
    {
        [FieldOffset(0)]
        public uint otmSize;
        /// <summary>
        /// Occupies bytes 4–63; otmFiller at 64 marks its end.
        /// </summary>
        [FieldOffset(4)]
        public TEXTMETRICW otmTextMetrics;
        [FieldOffset(64)]
        public byte otmFiller;
        /// <summary>
        /// PANOSE again gets 11 bytes, here 65–75.
        /// </summary>
        [FieldOffset(65)]
        public PANOSE otmPanoseNumber;
        [FieldOffset(76)]
        public uint otmfsSelection;
        [FieldOffset(80)]
        public uint otmfsType;
        [FieldOffset(84)]
        public int otmsCharSlopeRise;
        [FieldOffset(88)]
        public int otmsCharSlopeRun;
        [FieldOffset(92)]
        public int otmItalicAngle;
        [FieldOffset(96)]
        public uint otmEMSquare;
        [FieldOffset(100)]
        public int otmAscent;
        [FieldOffset(104)]
        public int otmDescent;
        [FieldOffset(108)]
        public uint otmLineGap;
        [FieldOffset(112)]
        public uint otmsCapEmHeight;
        [FieldOffset(116)]
        public uint otmsXHeight;
        [FieldOffset(120)]
        public RECT otmrcFontBox;
        [FieldOffset(136)]
        public int otmMacAscent;
        [FieldOffset(140)]
        public int otmMacDescent;
        [FieldOffset(144)]
        public uint otmMacLineGap;
        [FieldOffset(148)]
        public uint otmusMinimumPPEM;
        [FieldOffset(152)]
        public POINT otmptSubscriptSize;
        [FieldOffset(160)]
        public POINT otmptSubscriptOffset;
        [FieldOffset(168)]
        public POINT otmptSuperscriptSize;
        [FieldOffset(176)]
        public POINT otmptSuperscriptOffset;
        [FieldOffset(184)]
        public uint otmsStrikeoutSize;
        [FieldOffset(188)]
        public int otmsStrikeoutPosition;
        [FieldOffset(192)]
        public int otmsUnderscoreSize;
        [FieldOffset(196)]
        public int otmsUnderscorePosition;
        /// <summary>
        /// These fields are sbyte* here, as in the narrow form; copying the struct copies only the
        /// four pointer values, not the strings.
        /// </summary>
        [FieldOffset(200)]
        public unsafe sbyte* otmpFamilyName;
        [FieldOffset(204)]
        public unsafe sbyte* otmpFaceName;
        [FieldOffset(208)]
        public unsafe sbyte* otmpStyleName;
        [FieldOffset(212)]
        public unsafe sbyte* otmpFullName;
    }
}
