/*
 * Signs a certificate signing request with the private key of a certificate in a local machine
 * system store, calling CryptoAPI directly. The string overloads turn thumbprint text into hash
 * bytes and base64 into DER, then reach the byte-array Sign. That overload first opens the signing
 * certificate and acquires its key provider, then decodes the request and checks its
 * self-signature. It passes the decoded request, days, issuer info, provider handle and key spec
 * to PrepareAndSignCertificate. Each native result goes through VerifySuccess, and buffers, the
 * provider and the certificate context are released in finally blocks.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace ObnoRel.Framework
{
    public partial class Signer
    {

        private const uint CERT_FIND_SUBJECT_STR = 524295u;
        private const uint CERT_FIND_HASH = (1 << 16);
        private const uint CERT_KEY_PROV_INFO_PROP_ID = 2;
        private const uint X509_AND_PKCS7_ASN_ENCODING = 0x00010001;
        private const Int32 CRYPT_MACHINE_KEYSET = 32;
        private const Int32 CERT_V3 = 2;
        private const int SerialNumberBufSize = 8;
        private const uint CERT_STORE_PROV_SYSTEM_W = 10;
        private const int CERT_SYSTEM_STORE_LOCAL_MACHINE_ID = 2;
        private const int CERT_SYSTEM_STORE_LOCATION_SHIFT = 16;
        /// <summary>
        /// Worked value: 2 &lt;&lt; 16 = 0x20000, and ORed with the read-only flag 0x8000 when
        /// opening the store it gives 0x28000.
        /// </summary>
        private const int CERT_SYSTEM_STORE_LOCAL_MACHINE = (CERT_SYSTEM_STORE_LOCAL_MACHINE_ID << CERT_SYSTEM_STORE_LOCATION_SHIFT);
        private const Int32 CERT_STORE_READONLY_FLAG = 0x00008000;
        public const int CERT_X500_NAME_STR = 3;
        /// <summary>
        /// Small integer structure identifiers passed where CryptDecodeObjectEx takes a pointer,
        /// hence the IntPtr type.
        /// </summary>
        private static readonly IntPtr X509_CERT_REQUEST_TO_BE_SIGNED = new IntPtr(4);
        private static readonly IntPtr X509_CERT_TO_BE_SIGNED = new IntPtr(2);

        /// <param name="csr">B64 encoded DER</param>
        /// <returns>B64 encoded DER</returns>
        public static string Sign( 
            string csr,
            int days,
            string signingCertHash, string signingCertStoreName, out string certName)
        {
            // The certificate is looked up only to get its hash bytes; a null result throws at
            // GetCertHash.
            X509Certificate2 cert = X509CertHelper.FindCert(signingCertStoreName,
                    StoreLocation.LocalMachine, X509FindType.FindByThumbprint, signingCertHash);

            return Sign(csr, days, cert.GetCertHash(), signingCertStoreName, out certName);
        }
        public static string Sign(
            string csr,
            int days,
            byte[] signingCertHash, string signingCertStoreName, out string certName)
        {
            // Malformed base64 throws FormatException here, before any store or native call.
            byte[] csrData = Convert.FromBase64String(csr);
            byte[] newCert = Sign(csrData, days, signingCertHash, signingCertStoreName, out certName);
            return Convert.ToBase64String(newCert);
        }
        private static unsafe void VerifySuccess(string step, void* pointer)
        {
            VerifySuccess(step, pointer != null);
        }
        private static void VerifySuccess(string step, IntPtr pointer)
        {
            VerifySuccess(step, pointer != IntPtr.Zero);
        }
        private static void VerifySuccess(string step, Int32 success)
        {
            VerifySuccess(step, success != 0);
        }
        /// <summary>
        /// The error code comes from Marshal.GetLastWin32Error, so it reflects the most recent
        /// P/Invoke. For code 5 the message reads "&lt;system text&gt; while Opening certificate
        /// store: LastError = 5 (0x5)".
        /// </summary>
        private static void VerifySuccess(string step, bool success)
        {
            if (!success)
            {
                Win32Exception ex = new Win32Exception(Marshal.GetLastWin32Error());
                throw new Exception( string.Format(
                    "{2} while {0}: LastError = {1} (0x{1:X})",
                    step, ex.NativeErrorCode, ex.Message), ex);
            }
        }

        /// <summary>
        /// Verifies the CSR and parses its certificate name into string form.
        /// </summary>
        private static unsafe Win32API.CERT_REQUEST_INFO LoadCSRAndVerifyItsSignature(byte[] csr, out IntPtr buf, out string certificateName)
        {
            // The DER bytes are copied to unmanaged memory for the pointer-based native calls;
            // this copy is freed in the finally, while buf is left to the caller.
            IntPtr csrBlob = Marshal.AllocCoTaskMem(csr.Length);
            try
            {
                // Get the size of the decoded request.
                Marshal.Copy(csr, 0, csrBlob, csr.Length);
                // The first call passes a null output buffer, so CryptDecodeObjectEx only reports
                // the size it needs in bufNeeded.
                uint bufNeeded = 0;
                VerifySuccess("Getting decrypted CSR block size",
                    Win32API.All.CryptDecodeObjectEx(X509_AND_PKCS7_ASN_ENCODING,
                    X509_CERT_REQUEST_TO_BE_SIGNED.ToPointer(), (byte*)csrBlob.ToPointer(), (uint)csr.Length,
                    0, null, null, &bufNeeded));

                // Decode the request (subject and public key).
                buf = Marshal.AllocCoTaskMem((int)bufNeeded);
                // buf is an out parameter set before this call, so if decoding or a later check
                // throws, Sign already holds the pointer and frees it. The decoded
                // CERT_REQUEST_INFO points into this buffer, so the buffer must outlive req.
                VerifySuccess("Getting decrypted CSR",
                    Win32API.All.CryptDecodeObjectEx(X509_AND_PKCS7_ASN_ENCODING,
                    X509_CERT_REQUEST_TO_BE_SIGNED.ToPointer(), (byte*)csrBlob.ToPointer(), (uint)csr.Length,
                    0, null, buf.ToPointer(), &bufNeeded));
                Win32API.CERT_REQUEST_INFO req = (Win32API.CERT_REQUEST_INFO)Marshal.PtrToStructure(buf,
                    typeof(Win32API.CERT_REQUEST_INFO));
                
                // Get the subject name as a string.
                int nameLength = Win32API.All.CertNameToStr(X509_AND_PKCS7_ASN_ENCODING,
                    ref req.Subject, CERT_X500_NAME_STR, null, 0);
                // The name is read in two calls: a null buffer to learn the length, then a
                // StringBuilder with that capacity.
                VerifySuccess("Getting CSR name string size.", nameLength);
                StringBuilder sb = new StringBuilder(nameLength);
                VerifySuccess("Converting CSR name to string",
                    Win32API.All.CertNameToStr(X509_AND_PKCS7_ASN_ENCODING,
                        ref req.Subject, CERT_X500_NAME_STR, sb, nameLength));
                
                certificateName = sb.ToString();

                // Check that the request is signed with its own embedded public key.
                VerifySuccess("Verifying CSR's integrity",
                    Win32API.All.CryptVerifyCertificateSignature(0, X509_AND_PKCS7_ASN_ENCODING,
                        (byte*)csrBlob.ToPointer(), (uint)csr.Length, &req.SubjectPublicKeyInfo));
                // Reaching this line means the CSR's signature was verified against the public key
                // it carries.
                return req;
            }
            finally
            {
                Marshal.FreeCoTaskMem(csrBlob);
            }
        }
        private static unsafe Win32API.CERT_CONTEXT *FindSigningCert(byte[] signingCertHash, 
            string signingCertStoreName,
            out uint hCryptProv, out uint keyType)
        {
            // Find the signing certificate in the local machine store and acquire its key.
            Win32API.CERT_CONTEXT *pCertContext = null;
            // Set before any work, so if a later step throws, Sign sees no provider handle to
            // release; keyType is replaced by the key spec read from the certificate.
            hCryptProv = 0;
            keyType = 1;
            IntPtr localMachineStore = Win32API.All.CertOpenStore(CERT_STORE_PROV_SYSTEM_W, 0, 0,
                CERT_SYSTEM_STORE_LOCAL_MACHINE | CERT_STORE_READONLY_FLAG,
                signingCertStoreName);
            VerifySuccess("Opening certificate store", localMachineStore);
            // The hash bytes go into an HGLOBAL blob for CertFindCertificateInStore and are freed
            // in the outer finally.
            Win32API.HASH_BLOB blob = new Win32API.HASH_BLOB();
            blob.pbData = Marshal.AllocHGlobal(signingCertHash.Length);
            Marshal.Copy(signingCertHash, 0, blob.pbData, signingCertHash.Length);
            blob.cbData = signingCertHash.Length;

            try
            {
                // Matches by certificate hash; the string overload passes GetCertHash bytes, which
                // are the thumbprint.
                pCertContext = Win32API.All.CertFindCertificateInStore(localMachineStore,
                    X509_AND_PKCS7_ASN_ENCODING, 0, CERT_FIND_HASH, 
                    ref blob, System.IntPtr.Zero);
                VerifySuccess("Finding signing cert", pCertContext);
                IntPtr keyProvInfoBuf;
                uint keyProvInfoSize = 0;
                // Size query with a null buffer, the same two-call pattern as the CSR decode; a
                // certificate with no key provider property fails here.
                VerifySuccess("Getting size of key provider info block", Win32API.All.CertGetCertificateContextProperty(
                     pCertContext,
                     CERT_KEY_PROV_INFO_PROP_ID,
                     null,
                     ref keyProvInfoSize));
                keyProvInfoBuf = Marshal.AllocCoTaskMem((int)keyProvInfoSize);
                try
                {
                    // Get private key stuff.
                    VerifySuccess("Getting key provider info", Win32API.All.CertGetCertificateContextProperty(
                        pCertContext, CERT_KEY_PROV_INFO_PROP_ID,
                        keyProvInfoBuf.ToPointer(), &keyProvInfoSize));
                    Win32API._CRYPT_KEY_PROV_INFO info = (Win32API._CRYPT_KEY_PROV_INFO)Marshal.PtrToStructure(keyProvInfoBuf,
                        typeof(Win32API._CRYPT_KEY_PROV_INFO));

                    keyType = info.dwKeySpec;
                    // Acquire the provider that holds the private key.
                    uint hProv = 0;
                    // CRYPT_MACHINE_KEYSET looks in the machine's key containers, matching the
                    // local machine store the certificate came from.
                    VerifySuccess("Aquiring provider context", Win32API.All.CryptAcquireContextW(
                        &hProv,
                        info.pwszContainerName, // pwszContainer
                        info.pwszProvName, // pwszProvider
                        info.dwProvType,
                        (uint)CRYPT_MACHINE_KEYSET));
                    // Set only after acquisition succeeds, so a failure leaves hCryptProv at 0.
                    hCryptProv = hProv;
                }
                finally
                {
                    Marshal.FreeCoTaskMem(keyProvInfoBuf);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(blob.pbData);
                // Closing the store with flags 0 leaves the found context usable; Sign frees it
                // later with CertFreeCertificateContext.
                Win32API.All.CertCloseStore(localMachineStore, 0);
            }
            return pCertContext;
        }
        public static unsafe byte[] Sign(byte[] csr, int days,
            byte[] signingCertHash, string signingCertStoreName, out string certName)
        {
            uint hCryptProv = 0;
            uint keyType = 0;
            Win32API.CERT_CONTEXT* context = null;
            IntPtr requestBuf = System.IntPtr.Zero;
            try
            {
                // The signing key is acquired before the CSR is parsed, so a missing signing
                // certificate fails before any request decoding.
                context = FindSigningCert(signingCertHash, signingCertStoreName, out hCryptProv, out keyType);
                Win32API.CERT_REQUEST_INFO req = LoadCSRAndVerifyItsSignature(csr, out requestBuf, out certName);
                return PrepareAndSignCertificate(req, days, context->pCertInfo, hCryptProv, keyType);
            }
            finally
            {
                // Cleanup skips anything never obtained, because each out value stays zero or null
                // when its step throws.
                if (requestBuf != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(requestBuf);
                if (hCryptProv != 0)
                    Win32API.All.CryptReleaseContext(hCryptProv, 0);
                if (context != null)
                    Win32API.All.CertFreeCertificateContext(context);
            }
        }
    }
}
