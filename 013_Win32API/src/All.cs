using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Win32API
{
    /// <summary>
    /// The crypt32 and advapi32 functions that Signer calls, in the form it calls them. Handles of
    /// providers are held in uint, like the struct layouts of this folder: 32-bit processes only.
    /// </summary>
    public static unsafe class All
    {
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CryptDecodeObjectEx(uint dwCertEncodingType, void* lpszStructType, byte* pbEncoded, uint cbEncoded,
            uint dwFlags, void* pDecodePara, void* pvStructInfo, uint* pcbStructInfo);

        [DllImport("crypt32.dll", EntryPoint = "CertNameToStrW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int CertNameToStr(uint dwCertEncodingType, ref CRYPT_OBJID_BLOB pName, int dwStrType, StringBuilder psz, int csz);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CryptVerifyCertificateSignature(uint hCryptProv, uint dwCertEncodingType, byte* pbEncoded, uint cbEncoded,
            CERT_PUBLIC_KEY_INFO* pPublicKey);

        /// <summary>
        /// The predefined store providers are small integers passed in place of a string pointer,
        /// hence uint.
        /// </summary>
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CertOpenStore(uint lpszStoreProvider, uint dwEncodingType, uint hCryptProv, int dwFlags, string pvPara);

        /// <summary>
        /// Pass IntPtr.Zero to start. A returned context passed back as pPrevCertContext is freed
        /// by the next call; otherwise it must be released with CertFreeCertificateContext.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern CERT_CONTEXT* CertFindCertificateInStore(IntPtr hCertStore, uint dwCertEncodingType, uint dwFindFlags,
            uint dwFindType, ref HASH_BLOB pvFindPara, IntPtr pPrevCertContext);

        /// <summary>
        /// With pvData null, the call writes the required size to pcbData; call again with a buffer
        /// of that size. The two overloads differ only in how pcbData is passed.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CertGetCertificateContextProperty(CERT_CONTEXT* pCertContext, uint dwPropId, void* pvData, ref uint pcbData);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CertGetCertificateContextProperty(CERT_CONTEXT* pCertContext, uint dwPropId, void* pvData, uint* pcbData);

        /// <summary>
        /// The provider handle is written through a uint*, which is 4 bytes and matches 32-bit
        /// processes only.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptAcquireContextW(uint* phProv, ushort* szContainer, ushort* szProvider, uint dwProvType, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptReleaseContext(uint hProv, uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CertCloseStore(IntPtr hCertStore, uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CertFreeCertificateContext(CERT_CONTEXT* pCertContext);

        /// <summary>
        /// As with the property call, a null pbEncoded returns the needed size in pcbEncoded first.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CryptSignAndEncodeCertificate(uint hCryptProv, uint dwKeySpec, uint dwCertEncodingType, void* lpszStructType,
            void* pvStructInfo, CRYPT_ALGORITHM_IDENTIFIER* pSignatureAlgorithm, void* pvHashAuxInfo, byte* pbEncoded, uint* pcbEncoded);
    }
}
