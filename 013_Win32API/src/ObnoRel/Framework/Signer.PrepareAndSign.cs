using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace ObnoRel.Framework
{
    public partial class Signer
    {
        /// <summary>
        /// Signature algorithm given to CryptoAPI: SHA-1 with RSA, used both as the certificate's
        /// declared algorithm and for the actual signature.
        /// </summary>
        private const string szOID_RSA_SHA1RSA = "1.2.840.113549.1.1.5";
        /// <summary>
        /// Attribute type under which a certification request carries the extensions it asks for.
        /// </summary>
        private const string szOID_RSA_certExtensions = "1.2.840.113549.1.9.14";
        /// <summary>
        /// A predefined CryptoAPI structure type, passed as a small integer in place of a string
        /// pointer, as CryptoAPI allows.
        /// </summary>
        private static readonly IntPtr X509_EXTENSIONS = new IntPtr(5);

        /// <summary>
        /// Builds the version 3 certificate for the request (a random serial number, the issuer's
        /// name, validity from now for the given days, the request's subject, public key and
        /// requested extensions), signs it with the issuer's key and returns its DER encoding.
        /// </summary>
        private static unsafe byte[] PrepareAndSignCertificate(Win32API.CERT_REQUEST_INFO req, int days,
            Win32API._CERT_INFO* issuerInfo, uint hCryptProv, uint keySpec)
        {
            // The serial number is little-endian; clearing the top bit of its last byte keeps it positive.
            byte[] serial = new byte[SerialNumberBufSize];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(serial);
            serial[SerialNumberBufSize - 1] &= 0x7F;

            // pszObjId is a raw ANSI char pointer, so the OID is copied to unmanaged memory; it
            // must stay allocated through both sign calls and is freed in finally.
            IntPtr algorithmOid = Marshal.StringToHGlobalAnsi(szOID_RSA_SHA1RSA);
            IntPtr extensionsBuf = IntPtr.Zero;
            try
            {
                // Pinning keeps pbData valid for both sign calls; the pointer must not escape this
                // block.
                fixed (byte* pSerial = serial)
                {
                    Win32API._CERT_INFO info = new Win32API._CERT_INFO();
                    info.dwVersion = CERT_V3;
                    info.SerialNumber.cbData = SerialNumberBufSize;
                    info.SerialNumber.pbData = pSerial;
                    info.SignatureAlgorithm.pszObjId = (sbyte*)algorithmOid.ToPointer();
                    // The issuer name is copied from the issuer certificate's subject so the new
                    // certificate chains to it.
                    info.Issuer = issuerInfo->Subject;
                    info.NotBefore = ToFileTime(DateTime.UtcNow);
                    info.NotAfter = ToFileTime(DateTime.UtcNow.AddDays(days));
                    info.Subject = req.Subject;
                    info.SubjectPublicKeyInfo = req.SubjectPublicKeyInfo;
                    // rgExtension points into extensionsBuf, which finally frees; info must not be
                    // used after this method returns.
                    Win32API._CERT_EXTENSIONS* requested = DecodeRequestedExtensions(req, out extensionsBuf);
                    if (requested != null)
                    {
                        info.cExtension = requested->cExtension;
                        info.rgExtension = requested->rgExtension;
                    }

                    uint size = 0;
                    // First call with a null output buffer only reports the needed size.
                    VerifySuccess("Getting signed certificate size", Win32API.All.CryptSignAndEncodeCertificate(hCryptProv, keySpec,
                        X509_AND_PKCS7_ASN_ENCODING, X509_CERT_TO_BE_SIGNED.ToPointer(), &info, &info.SignatureAlgorithm, null, null, &size));
                    byte[] cert = new byte[size];
                    fixed (byte* pCert = cert)
                    {
                        VerifySuccess("Signing certificate", Win32API.All.CryptSignAndEncodeCertificate(hCryptProv, keySpec,
                            X509_AND_PKCS7_ASN_ENCODING, X509_CERT_TO_BE_SIGNED.ToPointer(), &info, &info.SignatureAlgorithm, null, pCert, &size));
                    }
                    // The second call may report fewer bytes than the first; trim to the length
                    // actually written.
                    Array.Resize(ref cert, (int)size);
                    return cert;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(algorithmOid);
                if (extensionsBuf != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(extensionsBuf);
            }
        }

        /// <summary>
        /// The extensions that the request asks for in its extension-request attribute, decoded into
        /// buf, which the caller frees; null when it asks for none.
        /// </summary>
        private static unsafe Win32API._CERT_EXTENSIONS* DecodeRequestedExtensions(Win32API.CERT_REQUEST_INFO req, out IntPtr buf)
        {
            buf = IntPtr.Zero;
            for (uint i = 0; i < req.cAttribute; i++)
            {
                Win32API.CRYPT_ATTRIBUTE* attribute = req.rgAttribute + i;
                // Only the first matching attribute, and only its first value, is decoded;
                // attributes without values are skipped.
                if (attribute->cValue == 0 || new string(attribute->pszObjId) != szOID_RSA_certExtensions)
                    continue;
                uint size = 0;
                VerifySuccess("Getting requested extensions size", Win32API.All.CryptDecodeObjectEx(X509_AND_PKCS7_ASN_ENCODING,
                    X509_EXTENSIONS.ToPointer(), attribute->rgValue->pbData, attribute->rgValue->cbData, 0, null, null, &size));
                // Allocated with AllocCoTaskMem, so the caller must free it with FreeCoTaskMem.
                buf = Marshal.AllocCoTaskMem((int)size);
                VerifySuccess("Decoding requested extensions", Win32API.All.CryptDecodeObjectEx(X509_AND_PKCS7_ASN_ENCODING,
                    X509_EXTENSIONS.ToPointer(), attribute->rgValue->pbData, attribute->rgValue->cbData, 0, null, buf.ToPointer(), &size));
                return (Win32API._CERT_EXTENSIONS*)buf.ToPointer();
            }
            return null;
        }

        private static FILETIME ToFileTime(DateTime utc)
        {
            long fileTime = utc.ToFileTimeUtc();
            // Splits the 64-bit tick count into two halves; in the default unchecked context the
            // casts keep the bit patterns, e.g. 0x0000000500000007 gives low 7 and high 5.
            return new FILETIME { dwLowDateTime = (int)fileTime, dwHighDateTime = (int)(fileTime >> 32) };
        }
    }
}
