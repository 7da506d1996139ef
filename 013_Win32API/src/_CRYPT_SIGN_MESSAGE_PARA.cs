/*
 * Native sign-message parameters: the signing certificate, the hash algorithm, and count-and-array
 * pairs for certificates, CRLs and authenticated and unauthenticated attributes, ending with flags
 * and an inner content type. Each cX word gives the element count of the rgX array that follows
 * it.
 */
using System.Runtime.InteropServices;
namespace Win32API
{
    [StructLayout(LayoutKind.Explicit, Size = 68)]
    public struct _CRYPT_SIGN_MESSAGE_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwMsgEncodingType;
        [FieldOffset(8)]
        public unsafe CERT_CONTEXT* pSigningCert;
        [FieldOffset(12)]
        public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
        [FieldOffset(24)]
        public unsafe void* pvHashAuxInfo;
        [FieldOffset(28)]
        public uint cMsgCert;
        /// <summary>
        /// Each element is itself a pointer, so this addresses cMsgCert certificate-context
        /// pointers.
        /// </summary>
        [FieldOffset(32)]
        public unsafe CERT_CONTEXT** rgpMsgCert;
        [FieldOffset(36)]
        public uint cMsgCrl;
        [FieldOffset(40)]
        public unsafe CRL_CONTEXT** rgpMsgCrl;
        [FieldOffset(44)]
        public uint cAuthAttr;
        [FieldOffset(48)]
        public unsafe CRYPT_ATTRIBUTE* rgAuthAttr;
        [FieldOffset(52)]
        public uint cUnauthAttr;
        [FieldOffset(56)]
        public unsafe CRYPT_ATTRIBUTE* rgUnauthAttr;
        [FieldOffset(60)]
        public uint dwFlags;
        [FieldOffset(64)]
        public uint dwInnerContentType;
    }
}
