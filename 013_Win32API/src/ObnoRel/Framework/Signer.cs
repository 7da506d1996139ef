/*
 * Signs certificate signing requests through CryptoAPI, using a certificate held in a local
 * machine store. The public Sign overloads convert a thumbprint into hash bytes and a Base64 CSR
 * into raw bytes. They pass these to the byte-array Sign overload and Base64-encode its result.
 * LoadCSRAndVerifyItsSignature decodes a request, reads its subject name and checks its
 * self-signature; FindSigningCert finds the signer by hash and acquires a provider handle for its
 * private key. VerifySuccess checks native call results and turns each failure into an exception
 * that carries the last Win32 error.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text;

namespace ObnoRel.Framework
{
   public partial class Signer
   {
      #region Win32 API defines -- https://msdn.microsoft.com/en-us/library/windows/desktop/aa375549(v=vs.85).aspx
      /// <summary>
      /// The struct type is passed as a small integer cast to a pointer, which is the Win32
      /// convention for predefined types.
      /// </summary>
      private static readonly IntPtr X509_CERT_REQUEST_TO_BE_SIGNED = new IntPtr(4);
      private static readonly IntPtr X509_CERT_TO_BE_SIGNED = new IntPtr(2);

      //Find certificate in store.
      //https://msdn.microsoft.com/en-us/library/windows/desktop/aa376064(v=vs.85).aspx
      private const uint CERT_FIND_SUBJECT_STR = 0x80007;
      //FIND_SUBJECTINFO - https://msdn.microsoft.com/en-us/library/windows/desktop/aa374061(v=vs.85).aspx
      private const uint CERT_FIND_HASH = 0x10000;

      //https://msdn.microsoft.com/en-us/library/windows/desktop/aa374996(v=vs.85).aspx - find key provider blob.
      private const uint CERT_KEY_PROV_INFO_PROP_ID = 2;
      //Find codes 
      //https://msdn.microsoft.com/en-us/library/windows/desktop/aa374959(v=vs.85).aspx
      private const uint X509_AND_PKCS7_ASN_ENCODING = 0x00010000 | 0x00000001;

      // Aquire context with this flag to work with saved keys.
      private const int CRYPT_MACHINE_KEYSET = 0x00000020;

      private const int CERT_V3 = 2;
      private const int SerialNumberBufSize = 8;
      private const uint CERT_STORE_PROV_SYSTEM_W = 10;
      private const int CERT_SYSTEM_STORE_LOCAL_MACHINE_ID = 2;
      private const int CERT_SYSTEM_STORE_LOCATION_SHIFT = 16;
      /// <summary>
      /// 2 shifted left by 16 gives 0x20000, the local machine location bits for CertOpenStore.
      /// </summary>
      private const int CERT_SYSTEM_STORE_LOCAL_MACHINE = (CERT_SYSTEM_STORE_LOCAL_MACHINE_ID <<
                                                           CERT_SYSTEM_STORE_LOCATION_SHIFT);

      private const int CERT_STORE_READONLY_FLAG = 0x00008000;
      #endregion

      // https://msdn.microsoft.com/en-us/library/windows/desktop/aa377196(v=vs.85).aspx
      public const int CERT_X500_NAME_STR = 3;
      /// <summary>
      /// Resolves the thumbprint text to a certificate, then passes on its hash as raw bytes, which
      /// is the form FindSigningCert searches by.
      /// </summary>
      public static string Sign(string csr, int days, string signingCertHash,
         string signingCertStoreName, out string certName)
      {
         System.Security.Cryptography.X509Certificates.X509Certificate2 signingCert = X509CertHelper.FindCert(
            signingCertStoreName,
            System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
            System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint,
            signingCertHash);
         return Sign(csr, days, signingCert.GetCertHash(), signingCertStoreName, out certName);
      }

      public static string Sign(string csr, int days, byte[] signingCertHash, string signingCertStoreName, out string certName)
      {
         byte[] csrData = Convert.FromBase64String(csr);
         byte[] signed = Sign(csrData, days, signingCertHash, signingCertStoreName, out certName);
         return Convert.ToBase64String(signed);
      }

      #region Success verification stubs
      private static unsafe void VerifySuccess(string step, void* pointer)
      {
         VerifySuccess(step, pointer != null);
      }

      private static void VerifySuccess(string step, IntPtr pointer)
      {
         VerifySuccess(step, pointer != IntPtr.Zero);
      }

      private static void VerifySuccess(string step, int success)
      {
         VerifySuccess(step, success != 0);
      }

      /// <summary>
      /// Each overload above maps its failure value (a null pointer, IntPtr.Zero or 0) to false.
      /// For a failed store open with error 5, the message reads "&lt;system text&gt; while Opening
      /// certificate store: LastError = 5 (0x5)".
      /// </summary>
      private static void VerifySuccess(string step, bool success)
      {
         if (!success)
         {
            int lastWin32Error = Marshal.GetLastWin32Error();
            Exception innerException = new Win32Exception(lastWin32Error);
            string msg = string.Format(
               "{2} while {0}: LastError = {1} (0x{1:X})", step,
               lastWin32Error, innerException.Message);
            throw new Exception(msg, innerException);
         }
      }
      #endregion

      /// <summary>
      /// The caller owns buf and must free it with FreeCoTaskMem only after it is finished with the
      /// returned struct, because that struct points into buf.
      /// </summary>
      private static unsafe Win32API.CERT_REQUEST_INFO LoadCSRAndVerifyItsSignature(byte[] csr,
         out IntPtr buf, out string certificateName)
      {
         IntPtr pbEncoded = Marshal.AllocCoTaskMem(csr.Length);
         try
         {
            Marshal.Copy(csr, 0, pbEncoded, csr.Length);
            uint cbBytes = 0;
            // The first decode call passes a null buffer to get the required size in cbBytes. The
            // second call fills a buffer of that size.
            VerifySuccess("Getting decrypted CSR block size",
               Win32API.All.CryptDecodeObjectEx(X509_AND_PKCS7_ASN_ENCODING,
                  X509_CERT_REQUEST_TO_BE_SIGNED.ToPointer(), (byte*)pbEncoded.ToPointer(), (uint)csr.Length,
                  0, null, null, ref cbBytes));
            // https://msdn.microsoft.com/en-us/library/windows/desktop/aa379218(v=vs.85).aspx
            // And https://msdn.microsoft.com/en-us/library/windows/desktop/aa378038(v=vs.85).aspx
            // is in the library called twice to determine the block size necessary,
            // and then to copy the decrypted block into the buffer.
            buf = Marshal.AllocCoTaskMem((int)cbBytes);
            VerifySuccess("Getting decrypted CSR",
               Win32API.All.CryptDecodeObjectEx(X509_AND_PKCS7_ASN_ENCODING,
                  X509_CERT_REQUEST_TO_BE_SIGNED.ToPointer(), (byte*)pbEncoded.ToPointer(), (uint)csr.Length,
                  0, null, buf.ToPointer(), ref cbBytes));

            // Copy over into our own structure.
            // Important note: this has pointers inside
            // so do NOT Marshal.DestroyStructure - only Marshal.FreeCoTaskMem the buffer eventually.
            Win32API.CERT_REQUEST_INFO csrInfo = (Win32API.CERT_REQUEST_INFO)
               Marshal.PtrToStructure(buf, typeof(Win32API.CERT_REQUEST_INFO));

            // Called first with a null buffer to get the length of the name, including its
            // terminator. That length sizes the StringBuilder for the second call.
            int lenName = Win32API.All.CertNameToStr(
               X509_AND_PKCS7_ASN_ENCODING, ref csrInfo.Subject,
                  CERT_X500_NAME_STR, null, 0);
            VerifySuccess("Getting CSR name string size.", lenName);

            StringBuilder nameBuffer = new StringBuilder(lenName);
            VerifySuccess("Converting CSR name to string",
               Win32API.All.CertNameToStr(
                  X509_AND_PKCS7_ASN_ENCODING, ref csrInfo.Subject,
                  CERT_X500_NAME_STR, nameBuffer, lenName)
                  );
            certificateName = nameBuffer.ToString();

            // Checks the request's signature against the public key carried inside the request
            // itself. This shows the request was signed with the matching private key.
            VerifySuccess("Verifying CSR's integrity",
               // Validating the signature of the certificate request.
               Win32API.All.CryptVerifyCertificateSignature(0, X509_AND_PKCS7_ASN_ENCODING,
                  (byte*)pbEncoded.ToPointer(), (uint)csr.Length, &csrInfo.SubjectPublicKeyInfo));
            return csrInfo;
         }
         finally
         {
            Marshal.FreeCoTaskMem(pbEncoded);
         }
      }

      /// <summary>
      /// Returns a context that the caller owns, plus a provider handle and key spec for signing.
      /// CertCloseStore is called with flags 0, which does not force-free contexts, so the returned
      /// context stays usable after the store closes.
      /// </summary>
      private static unsafe Win32API.CERT_CONTEXT* FindSigningCert(byte[] signingCertHash, string signingCertStoreName,
         out uint hCryptProv, out uint keyType)
      {
         Win32API.CERT_CONTEXT* signingCertContext = null;
         // The key spec starts at 1, the value CSR.cs names AT_KEYEXCHANGE, and is replaced by the
         // certificate's stored dwKeySpec.
         hCryptProv = 0; keyType = 1;
         var store = Win32API.All.CertOpenStore(
            CERT_STORE_PROV_SYSTEM_W, 0, 0,
            CERT_SYSTEM_STORE_LOCAL_MACHINE | CERT_STORE_READONLY_FLAG, signingCertStoreName);
         VerifySuccess("Opening certificate store", store);

         Win32API.HASH_BLOB signingHashBlob = new Win32API.HASH_BLOB();
         signingHashBlob.pbData = Marshal.AllocHGlobal(signingCertHash.Length);
         Marshal.Copy(signingCertHash, 0, signingHashBlob.pbData, signingCertHash.Length);
         signingHashBlob.cbData = signingCertHash.Length;
         try
         {
            signingCertContext =
                Win32API.All.CertFindCertificateInStore(store, X509_AND_PKCS7_ASN_ENCODING, 0, CERT_FIND_HASH,
                    ref signingHashBlob, IntPtr.Zero);
             VerifySuccess("Finding signing cert", signingCertContext);

            uint blobLength = 0;
            // Uses the same two-call pattern: a null buffer returns the size, and the second call
            // fills the allocated block.
            VerifySuccess("Getting size of key provider info block",
               Win32API.All.CertGetCertificateContextProperty(signingCertContext, CERT_KEY_PROV_INFO_PROP_ID,
                  null, ref blobLength));
            IntPtr pKeyProvBlob = Marshal.AllocCoTaskMem((int)blobLength);
            try
            {
               VerifySuccess("Getting key provider info",
               // Get key provider info blob here again, now that we knew size:
               Win32API.All.CertGetCertificateContextProperty(signingCertContext, CERT_KEY_PROV_INFO_PROP_ID,
                  pKeyProvBlob.ToPointer(), &blobLength));
               Win32API._CRYPT_KEY_PROV_INFO keyProvInfo = (Win32API._CRYPT_KEY_PROV_INFO)
                  Marshal.PtrToStructure(pKeyProvBlob, typeof(Win32API._CRYPT_KEY_PROV_INFO));

               keyType = (uint)keyProvInfo.dwKeySpec;
               uint hProv = 0;
               // CRYPT_MACHINE_KEYSET is needed because the key container belongs to the machine
               // key set, matching the local machine store it was found in.
               VerifySuccess("Aquiring provider context",
               Win32API.All.CryptAcquireContextW(&hProv, keyProvInfo.pwszContainerName,
                  keyProvInfo.pwszProvName, keyProvInfo.dwProvType, CRYPT_MACHINE_KEYSET));
               hCryptProv = hProv;
            }
            finally
            {
               Marshal.FreeCoTaskMem(pKeyProvBlob);
            }
         }
         finally
         {
            Marshal.FreeHGlobal(signingHashBlob.pbData);
            Win32API.All.CertCloseStore(store, 0);
         }
         return signingCertContext;
      }
   }
}
