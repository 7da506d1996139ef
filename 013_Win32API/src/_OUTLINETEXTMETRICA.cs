/*
 * A fixed 212-byte font-metrics block that embeds a TEXTMETRICA, a PANOSE, a RECT and four POINTs
 * at explicit offsets, and ends with four pointers to narrow strings. The gaps between offsets set
 * the size each embedded struct must have. Explicit offsets never shift, so if an embedded type
 * grows, fields overlap, and if it shrinks, unnamed padding appears.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size  = 212)]
    public struct _OUTLINETEXTMETRICA
    {
        [FieldOffset(0)]
        public uint otmSize;
        /// <summary>
        /// Spans bytes 4–59, 56 bytes, because the next field starts at 60.
        /// </summary>
        [FieldOffset(4)]
        public TEXTMETRICA otmTextMetrics;
        [FieldOffset(60)]
        public byte otmFiller;
        /// <summary>
        /// PANOSE gets bytes 61–71, 11 bytes, before otmfsSelection at 72.
        /// </summary>
        [FieldOffset(61)]
        public PANOSE otmPanoseNumber;
        [FieldOffset(72)]
        public uint otmfsSelection;
        [FieldOffset(76)]
        public uint otmfsType;
        [FieldOffset(80)]
        public int otmsCharSlopeRise;
        [FieldOffset(84)]
        public int otmsCharSlopeRun;
        [FieldOffset(88)]
        public int otmItalicAngle;
        [FieldOffset(92)]
        public uint otmEMSquare;
        [FieldOffset(96)]
        public int otmAscent;
        [FieldOffset(100)]
        public int otmDescent;
        [FieldOffset(104)]
        public uint otmLineGap;
        [FieldOffset(108)]
        public uint otmsCapEmHeight;
        [FieldOffset(112)]
        public uint otmsXHeight;
        /// <summary>
        /// The RECT covers bytes 116–131, 16 bytes.
        /// </summary>
        [FieldOffset(116)]
        public RECT otmrcFontBox;
        [FieldOffset(132)]
        public int otmMacAscent;
        [FieldOffset(136)]
        public int otmMacDescent;
        [FieldOffset(140)]
        public uint otmMacLineGap;
        [FieldOffset(144)]
        public uint otmusMinimumPPEM;
        /// <summary>
        /// Each POINT takes 8 bytes, so the four of them start at 148, 156, 164 and 172.
        /// </summary>
        [FieldOffset(148)]
        public POINT otmptSubscriptSize;
        [FieldOffset(156)]
        public POINT otmptSubscriptOffset;
        [FieldOffset(164)]
        public POINT otmptSuperscriptSize;
        [FieldOffset(172)]
        public POINT otmptSuperscriptOffset;
        [FieldOffset(180)]
        public uint otmsStrikeoutSize;
        [FieldOffset(184)]
        public int otmsStrikeoutPosition;
        [FieldOffset(188)]
        public int otmsUnderscoreSize;
        [FieldOffset(192)]
        public int otmsUnderscorePosition;
        /// <summary>
        /// The four name fields are 4-byte pointers at 196–208, which ends the block at 212; the
        /// strings themselves lie outside the struct.
        /// </summary>
        [FieldOffset(196)]
        public unsafe sbyte* otmpFamilyName;
        [FieldOffset(200)]
        public unsafe sbyte* otmpFaceName;
        [FieldOffset(204)]
        public unsafe sbyte* otmpStyleName;
        [FieldOffset(208)]
        public unsafe sbyte* otmpFullName;
    }
}
