/*
 * Native list body of 72 bytes built from embedded blobs, two FILETIMEs, an algorithm identifier
 * and two count-and-array pairs. Offsets follow the embedded sizes: the usage, each blob and each
 * FILETIME take 8 bytes, and the algorithm identifier takes 12, ending at 56.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    public struct _CTL_INFO
    {
        [FieldOffset(0)]
        public uint dwVersion;
        [FieldOffset(4)]
        public CERT_ENHKEY_USAGE SubjectUsage;
        [FieldOffset(12)]
        public CRYPT_OBJID_BLOB ListIdentifier;
        [FieldOffset(20)]
        public CRYPT_OBJID_BLOB SequenceNumber;
        [FieldOffset(28)]
        public FILETIME ThisUpdate;
        [FieldOffset(36)]
        public FILETIME NextUpdate;
        [FieldOffset(44)]
        public CRYPT_ALGORITHM_IDENTIFIER SubjectAlgorithm;
        /// <summary>
        /// Gives how many 16-byte _CTL_ENTRY records rgCTLEntry addresses.
        /// </summary>
        [FieldOffset(56)]
        public uint cCTLEntry;
        [FieldOffset(60)]
        public unsafe _CTL_ENTRY* rgCTLEntry;
        [FieldOffset(64)]
        public uint cExtension;
        [FieldOffset(68)]
        public unsafe CERT_EXTENSION* rgExtension;
    }
}
