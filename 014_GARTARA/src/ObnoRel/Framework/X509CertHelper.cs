/*
 * Wraps Windows certificate store work: opening stores, finding, listing, exporting and deleting
 * certificates, reading private keys under a time limit, and making self-signed certificates. Most
 * lookups go through GetStore and FindCertInStore. Overloads that return an X509Store leave it
 * open when a certificate was found, so the caller must close it; those that return only a
 * certificate or a collection close the store themselves. CreateSelfSignedSslCert first gets or
 * creates a signing certificate in LocalMachine ROOT whose subject CN is obnorelSelfSigningCertCN,
 * then has CreateSelfSignedCert build a request through CSR, sign it through Signer and merge the
 * result. The shared state is the certOIDs table and one SHA1 instance guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Diagnostics;
using System.Threading;

namespace ObnoRel.Framework
{
    public static class X509CertHelper
    {
        // https://tools.ietf.org/html/rfc5280#section-4.2.1.12
        static readonly string[] certOIDs = new string[] {
            "1.3.6.1.5.5.7.3.1",        //  id-kp-serverAuth
            "1.3.6.1.5.5.7.3.2",        //  id-kp-clientAuth
            "1.3.6.1.5.5.7.3.3",        //  id-kp-codeSigning
            "1.3.6.1.5.5.7.3.4",        //  id-kp-emailProtection
            "1.3.6.1.4.1.311.2.1.21",   //  OID_PKIX_KP_CERTIFICATE_PROXY
            "1.3.6.1.4.1.311.2.1.22"    //  OID_PKIX_KP_OEM_TEST
        };

        /// <summary>
        /// Used as the subject CN of the signing certificate. GetObnoRelSelfSigningCert searches
        /// ROOT for this text, and FindSelfSignedCertByCN compares issuer CNs with it, so changing
        /// it hides every signing certificate made before from both.
        /// </summary>
        internal const string obnorelSelfSigningCertCN = "Don't trust. Use for SSL testing only.ObnoRel.7302DAC0-7F9E-480A-AC8A-2F63A2ECA532";

        /// <summary>
        /// Maps one enum value to its extended key usage OID by indexing certOIDs. Any value no
        /// case matches, such as a combination of flags, gives null.
        /// </summary>
        internal static string CertTypeToString(CertificateType certType)
        {
            int idx = -1;
            switch (certType)
            {
                case CertificateType.ServerCertificate:
                    idx = 0; break;
                case CertificateType.ClientCertificate:
                    idx = 1; break;
                case CertificateType.CodeSigningCertificate:
                    idx = 2; break;
                case CertificateType.EmailCertificate:
                    idx = 3; break;
                default:
                    idx = -1; break;
            };
            // The bounds check turns the default index of -1 into null, and would do the same for
            // any index past the end of the table.
            return idx < 0 || idx >= certOIDs.Length ? null : certOIDs[idx];
        }

        public static string GetAllCertTypesString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string typeAsStr in certOIDs)
            {
                // A comma goes only before each item after the first, so three OIDs give "a,b,c"
                // with no trailing comma.
                if (sb.Length > 0) sb.Append(','); sb.Append(typeAsStr);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Treats each enum value as a flag. A value is included when all of its bits are set in
        /// certTypes; for example, Server plus Client yields both OIDs joined by a comma, in the
        /// order Enum.GetValues returns the values.
        /// </summary>
        public static string GetCertTypesString(CertificateType certTypes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (CertificateType type in Enum.GetValues(typeof(CertificateType)))
            {
                if (type == (certTypes & type))
                {
                    if (sb.Length > 0)
                        sb.Append(',');
                    sb.Append(CertTypeToString(type));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the whole file with one Read call sized by the file length, then deletes it, so
        /// the file is gone once the bytes are returned. If opening or reading throws, the file is
        /// left in place.
        /// </summary>
        public static byte[] ReadPfxAndRemove(string pfxFilepath)
        {
            byte[] pfxBytes = null;

            using (FileStream pfx = new FileStream(pfxFilepath, FileMode.Open))
            {
                pfxBytes = new byte[pfx.Length];
                pfx.Read(pfxBytes, 0, (int)pfx.Length);
            }

            File.Delete(pfxFilepath);

            return pfxBytes;
        }

        /// <summary>
        /// Returns an opened store, or null after logging a warning when Open throws for any
        /// reason, so every caller must handle null.
        /// </summary>
        public static X509Store GetStore(string storeName, StoreLocation storeScope, bool readOnlyMode)
        {
            X509Store store = new X509Store(storeName, storeScope);

            OpenFlags keyStoreOpenFlags = readOnlyMode ? OpenFlags.ReadOnly : OpenFlags.ReadWrite;
            try
            {
                store.Open(keyStoreOpenFlags);
                return store;
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Failed to open certificate store {0}\\{1} for {2} due to {3}", storeScope, storeName, keyStoreOpenFlags, ex);
            }
            return null;
        }

        /// <summary>
        /// Opens the store read-only. As with the overload below, a returned store is open and must
        /// be closed by the caller.
        /// </summary>
        public static X509Store FindCertByHash(string storeName, StoreLocation storeScope, out X509Certificate2 selectedCert, string certHash)
        {
            return FindCertByHash(storeName, storeScope, out selectedCert, certHash, true);
        }

        public static X509Store FindCertByHash(string storeName, StoreLocation storeScope, out X509Certificate2 selectedCert, string certHash, bool openStoreInReadOnlyMode)
        {
            return FindCert(storeName, storeScope, X509FindType.FindByThumbprint, certHash, openStoreInReadOnlyMode, out selectedCert);
        }

        public static X509Certificate2 FindCert(string storeName, string certHash, StoreLocation storeScope = StoreLocation.LocalMachine)
        {
            return FindCert(storeName, storeScope, X509FindType.FindByThumbprint, certHash);
        }

        /// <summary>
        /// Passes false for openStoreInReadOnlyMode, so the store is opened read-write even for
        /// this lookup. The finally closes it after the found certificate has been taken as the
        /// result.
        /// </summary>
        public static X509Certificate2 FindCert(string storeName, StoreLocation storeScope, X509FindType searchBy, string searchString)
        {
            X509Certificate2 cert = null;
            var store = FindCert(storeName, storeScope, searchBy, searchString, false, out cert);
            try
            {
                return cert;
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Returns an open store only together with a found certificate. An empty search string, a
        /// store that fails to open, or no match all give null with selectedCert null, and any
        /// store opened here is closed.
        /// </summary>
        public static X509Store FindCert(string storeName, StoreLocation storeScope, X509FindType searchBy, string searchString, bool openStoreInReadOnlyMode, out X509Certificate2 selectedCert)
        {
            selectedCert = null;
            if (string.IsNullOrEmpty(searchString))
            {
                return null;
            }

            X509Store store = GetStore(storeName, storeScope, openStoreInReadOnlyMode);
            selectedCert = FindCertInStore(store, searchBy, searchString);
            if (selectedCert == null && store != null)
            {
                store.Close(); store = null;
            }
            return store;
        }

        static X509Certificate2 FindCertInStore(X509Store store, X509FindType searchBy, string searchString)
        {
            if (store == null) return null;

            // validOnly is false, so expired or untrusted certificates match as well. When several
            // certificates match, only the first in the collection is taken.
            X509Certificate2Collection matches = store.Certificates.Find(searchBy, searchString, false);
            X509Certificate2 selectedCert = null;
            if (matches != null && matches.Count > 0)
            {
                selectedCert = matches[0];
            }
            return selectedCert;
        }

        /// <summary>
        /// Returns null both for an empty search string and for a store that fails to open;
        /// otherwise it returns the matches, which may be an empty collection.
        /// </summary>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2Collection FindCertificates(string storeName, StoreLocation storeScope, X509FindType searchBy, string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return null;
            }
            bool readOnlyStore = true;

            X509Store store = GetStore(storeName, storeScope, readOnlyStore);

            if (store == null)
                return null;

            try
            {
                return store.Certificates.Find(searchBy, searchString, false);
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// False when no certificate has this hash, when the key cannot be read within
        /// GetPrivateKeyAsync's default 100 ms, or when the key is not an RSACryptoServiceProvider.
        /// </summary>
        public static bool IsKeyExportable(string storeName, StoreLocation storeScope, string certHash)
        {
            X509Certificate2 selectedCert;
            X509Store store = FindCertByHash(storeName, storeScope, out selectedCert, certHash);
            try
            {
                return selectedCert != null && IsKeyExportable(GetPrivateKeyAsync(selectedCert));
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Reads cert.PrivateKey on a named background thread while the caller waits up to
        /// timeoutMillisec. Returns null on timeout, when reading the key throws (the error is
        /// logged), or when the key is not an RSACryptoServiceProvider.
        /// </summary>
        public static RSACryptoServiceProvider GetPrivateKeyAsync(X509Certificate2 cert, int timeoutMillisec = 100)
        {
            AsymmetricAlgorithm pkey = null;
            ManualResetEvent entered = new ManualResetEvent(false);
            ManualResetEvent done = new ManualResetEvent(false);
            Thread getPKey = new Thread(() =>
            {
                // 'entered' is set only after the public key has been read, so the timeout
                // measures the private key access alone.
                cert.PublicKey.ToString();
                entered.Set();

                try
                {
                    pkey = cert.PrivateKey;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Failed to get Private Key of certificate {0} due to:\r\n{1}", cert.GetCertHashString(), ex);
                }
                done.Set();
            });

            getPKey.IsBackground = true;
            getPKey.Name = "Private key getter";
            getPKey.Start();

            // Waits with no limit for the first step, the public key read, before starting the
            // timed wait.
            entered.WaitOne();

            // With the default of 100, the thread is aborted and null returned if 'done' is not
            // set within 100 ms after 'entered'.
            if (!done.WaitOne(timeoutMillisec))
            {
                getPKey.Abort();
                Trace.TraceError("Ran out of time ({0} millisecond) while trying to get Private Key of certificate {1}.", timeoutMillisec, cert.GetCertHashString());
                return null;
            }
            return pkey as RSACryptoServiceProvider;
        }

        /// <summary>
        /// False for a null key or a key without CSP container info; otherwise the container's own
        /// exportable flag decides.
        /// </summary>
        public static bool IsKeyExportable(RSACryptoServiceProvider privateKey)
        {
            if (privateKey == null || privateKey.CspKeyContainerInfo == null)
                return false;
            return privateKey.CspKeyContainerInfo.Exportable;
        }

        /// <summary>
        /// Returns without creating any file when no certificate has this hash. Export runs while
        /// the store is open; the file is written after the store is closed, and File.Create
        /// overwrites an existing file.
        /// </summary>
        public static void ExportCertToFile(string storeName, StoreLocation storeScope, string certHash, string filePath, X509ContentType exportType, string password)
        {
            X509Certificate2 selectedCert;
            byte[] pfxBytes;
            X509Store store = FindCertByHash(storeName, storeScope, out selectedCert, certHash);
            try
            {
                if (selectedCert == null)
                    return;
                pfxBytes = selectedCert.Export(exportType, password);
            }
            finally
            {
                if (store != null)
                    store.Close();
            }

            using (FileStream fs = File.Create(filePath))
            {
                fs.Write(pfxBytes, 0, pfxBytes.Length);
            }
        }

        /// <returns>true if the cert was re-imported successfully, false otherwise</returns>
        public static bool ReimportCertToLocalMachineStoreFromFileAsNonExportable(string pfxFilePath, string password)
        {
            // A missing file returns false before any store is touched.
            if (!File.Exists(pfxFilePath))
                return false;
            // Deletes the LocalMachine MY copy matching the certificate read from the PFX, then
            // imports the same PFX with exportable false, so the key ends up non-exportable. The
            // result is true when the import returned a certificate.
            X509Certificate2 cert = CapiCert.OpenX509CertFromPfx(pfxFilePath,  password);
            DeleteCertificate("MY", StoreLocation.LocalMachine, cert);
            bool exportable = false;
            cert = CapiCert.ImportPfxIntoLocalMachineStore(pfxFilePath, password, exportable, "MY");
            return cert != null;
        }

        /// <summary>
        /// Opens the store read-write and removes the given certificate object.
        /// </summary>
        public static void DeleteCertificate(string storeName, StoreLocation storeScope, X509Certificate2 x509)
        {
            bool readOnlyMode = false;
            X509Store store = GetStore(storeName, storeScope, readOnlyMode);
            try
            {
                store.Remove(x509);
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Finds the certificate by thumbprint first. Nothing is removed when there is no match, or
        /// when the store cannot be opened, since FindCertInStore returns null for a null store.
        /// </summary>
        public static void DeleteCertificate(string storeName, StoreLocation storeScope, string certHash)
        {
            bool readOnlyMode = false;
            X509Store store = GetStore(storeName, storeScope, readOnlyMode);
            try
            {
                X509Certificate2 foundCert = FindCertInStore(store, X509FindType.FindByThumbprint, certHash);
                if (foundCert != null)
                {
                    store.Remove(foundCert);
                }
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Returns the hash string of every certificate in the store, or an empty list if the store
        /// cannot be opened. Taken before an import, this list lets GetFirstNewCert find the
        /// certificate that was added.
        /// </summary>
        public static List<string> GetAllStoreCertHashes(string storeName, StoreLocation storeScope)
        {
            List<string> certHashes = new List<string>();
            bool readOnlyMode = true;
            X509Store store = GetStore(storeName, storeScope, readOnlyMode);
            if (store != null)
            {
                try
                {
                    var e1 = store.Certificates.GetEnumerator();
                    while (e1.MoveNext())
                    {
                        X509Certificate2 cert = e1.Current;
                        certHashes.Add(cert.GetCertHashString());
                    }
                }
                finally
                {
                    if (store != null)
                        store.Close();
                }
            }
            return certHashes;
        }

        /// <summary>
        /// Returns the first certificate, in enumeration order, whose hash string is not in
        /// existingCertHashes, or null if there is none. List.Contains compares exactly, so the
        /// list should come from GetAllStoreCertHashes to share the same format.
        /// </summary>
        public static X509Certificate2 GetFirstNewCert(string storeName, StoreLocation storeScope, List<string> existingCertHashes)
        {
            bool readOnlyMode = true;
            X509Store store = GetStore(storeName, storeScope, readOnlyMode);
            try
            {
                var e0 = store.Certificates.GetEnumerator();
                while (e0.MoveNext())
                {
                    X509Certificate2 cert = e0.Current;
                    if (!existingCertHashes.Contains(cert.GetCertHashString())) // found new cert; 
                        return cert;
                }
                return null;
            }
            finally 
            {
                if (store != null)
                    store.Close();
            }
        }

        public static X509Certificate2 CreateSelfSignedSslCert(string hostOrIP, params string[] subjectItems)
        {
            if (string.IsNullOrEmpty(hostOrIP))
            {
                throw new Exception("Host or IP address need to be specified for SSL server certificate.");
            }
            StringBuilder dn = new StringBuilder();
            dn.AppendFormat("CN={0}", hostOrIP);

            foreach (string rdn in subjectItems)
            {
                if (!rdn.Contains("="))
                {
                    throw new Exception(string.Format("\"{0}\" is invalid format of the certificate subject element. Must be \"X=Something\".", rdn));
                }

                dn.AppendFormat(", {0}", rdn);
            }
            // On the first call this creates the signing certificate in LocalMachine ROOT as a
            // side effect.
            string rootCertHash = GetObnoRelSelfSigningCert().GetCertHashString();

            string certSubject = dn.ToString();
            return CreateSelfSignedCert (rootCertHash, "MY", StoreLocation.LocalMachine, certSubject);
        }

        /// <summary>
        /// Works in two modes. With an empty signingCertHash, the request is signed with its own
        /// key from the REQUEST store and the result is then moved to ROOT. Otherwise it is signed
        /// by the ROOT certificate with that hash. storeName must be MY or ROOT.
        /// </summary>
        public static X509Certificate2 CreateSelfSignedCert(string signingCertHash, string storeName, StoreLocation storeScope, string DN)
        {
            if (string.IsNullOrEmpty(DN))
            {
                throw new ArgumentNullException("DN", "Certificate subject must be specified.");
            }

            if (storeName != "MY" && storeName != "ROOT")
            {
                throw new ArgumentException("Only MY and ROOT stores are supported", "storeName");
            }

            // generate request
            X509Certificate2 newRequestCert;
            // newRequestCert is the pending request certificate. Its hash is used to remove it
            // from the REQUEST store if signing fails.
            string csr = CSR.GenerateCSR(null, true, DN, 1, false, out newRequestCert);
            X509Certificate2 cert = null;
            string certName;
            try
            {

                string certChainPKCS7;
                if (string.IsNullOrEmpty(signingCertHash))
                {
                    // The validity passed is 100 * 365 = 36500 days, and the signer is the
                    // request's own certificate from the REQUEST store.
                    certChainPKCS7 = Signer.Sign(csr, 100 * 365, newRequestCert.GetCertHash(), "REQUEST", out certName);
                }
                else
                {
                    certChainPKCS7 = Signer.Sign(csr, 100 * 365, signingCertHash, "ROOT", out certName);
                }

                cert = CSR.MergeX509(certChainPKCS7);
                
            }
            catch
            {
                // Any failure in signing or merging removes the pending request from the REQUEST
                // store and rethrows the original exception.
                DeleteCertificate("REQUEST", storeScope, newRequestCert.GetCertHashString());
                throw;
            }
            // For the self-signed case, the merged certificate is exported from MY to a temporary
            // PFX, imported into LocalMachine ROOT with its key exportable, and then removed from
            // MY, so it ends up only in ROOT.
            if (string.IsNullOrEmpty(signingCertHash))
            {
                string pfxFilepath = null;
                try
                {
                    // A new file of this user's, and a password of this call's, keep the key from others.
                    pfxFilepath = Path.GetTempFileName();
                    // The "N" format gives 32 hex digits with no hyphens.
                    string pfxPassword = Guid.NewGuid().ToString("N");
                    X509CertHelper.ExportCertToFile("MY", storeScope, cert.GetCertHashString(), pfxFilepath, X509ContentType.Pfx, pfxPassword);

                    CapiCert.ImportPfxIntoLocalMachineStore(pfxFilepath, pfxPassword, true, "ROOT");
                    DeleteCertificate("MY", storeScope, cert.GetCertHashString());
                }
                catch
                {
                    // If the move fails, the certificate is removed from storeName by its hash
                    // before the exception is rethrown.
                    DeleteCertificate(storeName, storeScope, cert.GetCertHashString());
                    throw;
                }
                finally
                {
                    // The temporary PFX holds the private key. It is deleted whether the move
                    // succeeds or fails.
                    if (File.Exists(pfxFilepath))
                        File.Delete(pfxFilepath);
                }
            }
            return cert;
        }

        /// <summary>
        /// Looks in LocalMachine ROOT for a subject containing the fixed CN text and creates the
        /// certificate only when none is found, so later calls reuse the same one.
        /// </summary>
        public static X509Certificate2 GetObnoRelSelfSigningCert()
        {
            X509Certificate2 selectedCert = FindCert("ROOT", StoreLocation.LocalMachine, X509FindType.FindBySubjectName, obnorelSelfSigningCertCN);
            if (selectedCert != null)
            {
                return selectedCert;
            }
            return CreateObnoRelSelfSigningCert();
        }

        static X509Certificate2 CreateObnoRelSelfSigningCert()
        {
            // The Description attribute follows the CN, and FindBySubjectName still finds the
            // certificate by the CN text.
            string certSubject = string.Format("CN={0}, Description=Temporary signing certificate for making test SSL certificates.", obnorelSelfSigningCertCN);
            return CreateSelfSignedCert(null, "ROOT", StoreLocation.LocalMachine, certSubject);
        }

        public static string GetCNValue(string subj)
        {
            return GetSubjectPartValue(subj, "CN");
        }

        /// <summary>
        /// Splits on commas, then on '='. For example, "CN=host, O=Org" with "CN" gives "host".
        /// Only whitespace around the whole item is trimmed and the name is compared
        /// case-sensitively, so "CN = host" does not match. An item with a second '=' is skipped,
        /// and a value containing a comma is cut at that comma.
        /// </summary>
        public static string GetSubjectPartValue(string subj, string partName)
        {
            if (string.IsNullOrEmpty(subj) || string.IsNullOrEmpty(partName)) return null;
            var items = subj.Split(',');
            foreach (var item in items)
            {
                var kv = item.Trim().Split('=');
                if (kv.Length == 2 && kv[0] == partName)
                {
                    return kv[1];
                }
            }
            return null;
        }

        public static X509Certificate2 FindSelfSignedCertByCN(string CN)
        {
            // FindBySubjectName can match subjects that only contain the text. So the exact CN is
            // compared, and the issuer CN must equal the signing certificate's CN; the first
            // certificate in MY that passes both checks is returned.
            var foundCerts = FindCertificates("MY", StoreLocation.LocalMachine, X509FindType.FindBySubjectName, CN);
            if (foundCerts == null)
                return null;
            foreach (var cert in foundCerts)
            {
                var subjectCN = GetCNValue(cert.Subject);
                if (subjectCN != CN) continue;
                var issuerCN = GetCNValue(cert.Issuer);
                if (issuerCN == obnorelSelfSigningCertCN)
                    return cert;
            }
            return null;
        }

        /// <summary>
        /// A HashAlgorithm instance is not thread-safe, so every ComputeHash call on this shared
        /// instance is serialized by the lock below.
        /// </summary>
        private static System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
        /// <summary>
        /// Hashes only the encoded public key value, not the whole certificate, so the result is
        /// the same for certificates re-issued with the same key, unlike the thumbprint. Each byte
        /// becomes two uppercase hex digits, giving 40 characters.
        /// </summary>
        public static string GetCertPublicKeyHash(X509Certificate2 cert)
        {
            byte[] hash;
            lock (sha1)
            {
                hash = sha1.ComputeHash(cert.PublicKey.EncodedKeyValue.RawData);
            }
            // Format as hex
            StringBuilder sb = new StringBuilder();

            foreach (byte data in hash)
            {
                sb.AppendFormat("{0:X2}", data);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns null while the certificate is not yet valid. Otherwise it returns the whole days
        /// from today's midnight to NotAfter, truncated toward zero: 10.5 days gives 10, and -1.5
        /// days, once expired, gives -1.
        /// </summary>
        public static int? DaysToExpiration(X509Certificate2 cert)
        {
            if (cert.NotBefore > DateTime.Now)
            {
                return null;
            }

            TimeSpan ts = cert.NotAfter - DateTime.Today;
            return (int)ts.TotalDays;
        }
    }
}
