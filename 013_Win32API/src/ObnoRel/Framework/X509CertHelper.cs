/*
 * Finds, creates, exports and deletes X.509 certificates in Windows certificate stores, and builds
 * self-signed SSL test certificates. Store access goes through GetStore, which returns null when a
 * store cannot be opened. The FindCert overloads that return an X509Store hand the open store to
 * the caller, who must close it; the other lookups close the store before returning. Test SSL
 * certificates come from CreateSelfSignedSslCert, which signs with a temporary certificate kept in
 * the LocalMachine ROOT store under a fixed CN and creates that certificate on first use. Private
 * keys are read on a background thread with a timeout, and one SHA-1 instance shared by all
 * callers is guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace ObnoRel.Framework
{
    public static class X509CertHelper
    {
        /// <summary>
        /// Temporary signing certificates are found by this subject text, and
        /// FindSelfSignedCertByCN also compares an issuer CN against it.
        /// </summary>
        internal const string obnorelSelfSigningCertCN = "Don't trust. Use for SSL testing only.ObnoRel.7302DAC0-7F9E-480A-AC8A-2F63A2ECA532";

        /// <summary>
        /// Positions 0 to 3 are what CertTypeToString hands out; GetAllCertTypesString joins all
        /// six in this order.
        /// </summary>
        private static readonly string[] certOIDs = new string[]
        {
            "1.3.6.1.5.5.7.3.1",
            "1.3.6.1.5.5.7.3.2",
            "1.3.6.1.5.5.7.3.3",
            "1.3.6.1.5.5.7.3.4",
            "1.3.6.1.4.1.311.2.1.21",
            "1.3.6.1.4.1.311.2.1.22"
        };

        /// <summary>
        /// One hash object serves every call, so GetCertPublicKeyHash locks on it because a
        /// HashAlgorithm instance can't run concurrent ComputeHash calls.
        /// </summary>
        private static SHA1Managed sha1 = new SHA1Managed();

        /// <summary>
        /// Maps exactly one flag to its OID string; combined flags, Unspecified and the two
        /// Authenticode values fall to the default case and give null.
        /// </summary>
        internal static string CertTypeToString(CertificateType certType)
        {
            int index;
            switch (certType)
            {
                case CertificateType.ServerCertificate:
                    index = 0;
                    break;
                case CertificateType.ClientCertificate:
                    index = 1;
                    break;
                case CertificateType.CodeSigningCertificate:
                    index = 2;
                    break;
                case CertificateType.EmailCertificate:
                    index = 3;
                    break;
                default:
                    index = -1;
                    break;
            }

            if (index < 0 || index >= certOIDs.Length)
                return null;
            return certOIDs[index];
        }

        /// <summary>
        /// Joins every entry with commas and no spaces, and the result never depends on any
        /// CertificateType value.
        /// </summary>
        public static string GetAllCertTypesString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string oid in certOIDs)
            {
                if (sb.Length > 0)
                    sb.Append(',');
                sb.Append(oid);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Enum.GetValues yields members in ascending value order, so output follows that order
        /// whatever flags are set. For ServerCertificate | EmailCertificate, Unspecified passes the
        /// mask test because x &amp; 0 is 0 but appends nothing (null adds nothing and the builder
        /// is still empty, so no comma), then Server adds certOIDs[0] and Email adds a comma and
        /// certOIDs[3].
        /// </summary>
        public static string GetCertTypesString(CertificateType certTypes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (CertificateType certType in Enum.GetValues(typeof(CertificateType)))
            {
                // A member is kept only if all of its bits are set in certTypes.
                if ((certTypes & certType) != certType)
                    continue;

                if (sb.Length > 0)
                    sb.Append(',');
                sb.Append(CertTypeToString(certType));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the whole file into memory and deletes the file only after the stream is closed,
        /// since the open handle would block the delete. A missing file throws from the FileStream
        /// constructor before anything is deleted.
        /// </summary>
        public static byte[] ReadPfxAndRemove(string pfxFilepath)
        {
            byte[] data;
            using (FileStream fs = new FileStream(pfxFilepath, FileMode.Open))
            {
                data = new byte[fs.Length];
                fs.Read(data, 0, (int)fs.Length);
            }
            File.Delete(pfxFilepath);
            return data;
        }

        /// <summary>
        /// Returns an opened store, or null after logging a warning when Open throws, so every
        /// caller must check for null. OpenExistingOnly carries no write flag, so the read-only
        /// path opens for reading and fails rather than creating a store that does not exist, while
        /// ReadWrite may create it.
        /// </summary>
        public static X509Store GetStore(string storeName, StoreLocation storeScope, bool readOnlyMode)
        {
            X509Store store = new X509Store(storeName, storeScope);
            OpenFlags flags = readOnlyMode ? OpenFlags.OpenExistingOnly : OpenFlags.ReadWrite;
            try
            {
                store.Open(flags);
                return store;
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Failed to open certificate store {0}\\{1} for {2} due to {3}", storeScope, storeName, flags, ex);
                return null;
            }
        }

        /// <summary>
        /// Thumbprint lookup that opens the store read-only and, like the overload it calls,
        /// returns it still open when a certificate was found.
        /// </summary>
        public static X509Store FindCertByHash(string storeName, StoreLocation storeScope, out X509Certificate2 selectedCert, string certHash)
        {
            return FindCertByHash(storeName, storeScope, out selectedCert, certHash, true);
        }

        /// <summary>
        /// Passes straight to the six-argument FindCert; the caller owns the returned store and
        /// must close it.
        /// </summary>
        public static X509Store FindCertByHash(string storeName, StoreLocation storeScope, out X509Certificate2 selectedCert, string certHash, bool openStoreInReadOnlyMode)
        {
            return FindCert(storeName, storeScope, X509FindType.FindByThumbprint, certHash, openStoreInReadOnlyMode, out selectedCert);
        }

        /// <summary>
        /// Thumbprint lookup defaulting to LocalMachine; the store is closed before the certificate
        /// is returned.
        /// </summary>
        public static X509Certificate2 FindCert(string storeName, string certHash, StoreLocation storeScope = StoreLocation.LocalMachine)
        {
            return FindCert(storeName, storeScope, X509FindType.FindByThumbprint, certHash);
        }

        /// <summary>
        /// Passes false for read-only mode, so opening needs write access to the store; a failure
        /// to open is logged and comes back as null, the same as no match.
        /// </summary>
        public static X509Certificate2 FindCert(string storeName, StoreLocation storeScope, X509FindType searchBy, string searchString)
        {
            X509Certificate2 cert;
            X509Store store = FindCert(storeName, storeScope, searchBy, searchString, false, out cert);
            // The cert value is taken before the finally block closes the store, so the caller
            // gets the certificate but no open store.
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
        /// Returns the store still open only when a certificate was found, so a non-null result
        /// always comes with a non-null selectedCert and the caller must close it; on a miss or an
        /// open failure both are null. A null or empty searchString returns before any store is
        /// opened.
        /// </summary>
        public static X509Store FindCert(string storeName, StoreLocation storeScope, X509FindType searchBy, string searchString, bool openStoreInReadOnlyMode, out X509Certificate2 selectedCert)
        {
            selectedCert = null;
            if (string.IsNullOrEmpty(searchString))
                return null;

            X509Store store = GetStore(storeName, storeScope, openStoreInReadOnlyMode);
            selectedCert = FindCertInStore(store, searchBy, searchString);
            if (selectedCert == null && store != null)
            {
                store.Close();
                store = null;
            }
            return store;
        }

        /// <summary>
        /// validOnly false keeps expired and untrusted certificates in the search; when several
        /// match, the first in the store's collection order wins.
        /// </summary>
        private static X509Certificate2 FindCertInStore(X509Store store, X509FindType searchBy, string searchString)
        {
            if (store == null)
                return null;

            X509Certificate2Collection found = store.Certificates.Find(searchBy, searchString, false);
            X509Certificate2 cert = null;
            if (found != null && found.Count > 0)
                cert = found[0];
            return cert;
        }

        /// <summary>
        /// Returns null for an empty search string or a store that won't open, but an empty
        /// collection when nothing matches; the store is closed before returning.
        /// </summary>
        public static X509Certificate2Collection FindCertificates(string storeName, StoreLocation storeScope, X509FindType searchBy, string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
                return null;

            X509Store store = GetStore(storeName, storeScope, true);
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
        /// Opens the store read-only by thumbprint and closes it once the key has been checked.
        /// </summary>
        public static bool IsKeyExportable(string storeName, StoreLocation storeScope, string certHash)
        {
            X509Certificate2 cert;
            X509Store store = FindCertByHash(storeName, storeScope, out cert, certHash);
            try
            {
                // A 100 ms limit keeps a hanging key-provider call from blocking; a timeout, like a
                // hash that no certificate has, reads as not exportable.
                return cert != null && IsKeyExportable(GetPrivateKeyAsync(cert, 100));
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Reads cert.PrivateKey on a background thread and returns null if that takes longer than
        /// timeoutMillisec, if the read throws, or if the key is not an RSACryptoServiceProvider.
        /// The background flag lets the process exit while a worker is still running.
        /// </summary>
        public static RSACryptoServiceProvider GetPrivateKeyAsync(X509Certificate2 cert, int timeoutMillisec = 100)
        {
            PrivateKeyGetter getter = new PrivateKeyGetter();
            getter.cert = cert;
            getter.pkey = null;
            getter.entered = new ManualResetEvent(false);
            getter.done = new ManualResetEvent(false);

            Thread thread = new Thread(new ThreadStart(getter.GetPrivateKey));
            thread.IsBackground = true;
            thread.Name = "Private key getter";
            thread.Start();

            // Waits without limit for the worker to start, so the timeout below counts only the
            // private key read and not thread startup.
            getter.entered.WaitOne();
            if (!getter.done.WaitOne(timeoutMillisec, false))
            {
                // On timeout the worker is aborted and any key it sets later is never read.
                thread.Abort();
                Trace.TraceError("Ran out of time ({0} millisecond) while trying to get Private Key of certificate {1}.", timeoutMillisec, getter.cert.GetCertHashString());
                return null;
            }
            return getter.pkey as RSACryptoServiceProvider;
        }

        /// <summary>
        /// Exportability comes from the key's CSP container; a null key, as GetPrivateKeyAsync
        /// returns on timeout or failure, counts as not exportable.
        /// </summary>
        public static bool IsKeyExportable(RSACryptoServiceProvider privateKey)
        {
            if (privateKey == null || privateKey.CspKeyContainerInfo == null)
                return false;
            return privateKey.CspKeyContainerInfo.Exportable;
        }

        /// <summary>
        /// Does nothing, and creates no file, when no certificate has the hash. The export runs
        /// while the store is open and the file is written only after it closes; File.Create
        /// overwrites an existing file at filePath.
        /// </summary>
        public static void ExportCertToFile(string storeName, StoreLocation storeScope, string certHash, string filePath, X509ContentType exportType, string password)
        {
            X509Certificate2 cert;
            byte[] data;
            X509Store store = FindCertByHash(storeName, storeScope, out cert, certHash);
            try
            {
                if (cert == null)
                    return;
                data = cert.Export(exportType, password);
            }
            finally
            {
                if (store != null)
                    store.Close();
            }

            using (FileStream fs = File.Create(filePath))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Returns false without touching any store when the pfx file is missing. The pfx is opened
        /// first only to identify the certificate, which is removed from LocalMachine MY before the
        /// same file is imported there again with its third argument false; the result says whether
        /// that import returned a certificate.
        /// </summary>
        public static bool ReimportCertToLocalMachineStoreFromFileAsNonExportable(string pfxFilePath, string password)
        {
            if (!File.Exists(pfxFilePath))
                return false;

            X509Certificate2 cert = CapiCert.OpenX509CertFromPfx(pfxFilePath, password);
            DeleteCertificate("MY", StoreLocation.LocalMachine, cert);
            cert = CapiCert.ImportPfxIntoLocalMachineStore(pfxFilePath, password, false, "MY");
            return cert != null;
        }

        /// <summary>
        /// Opens the store read-write and removes the matching certificate, closing the store even
        /// if Remove throws.
        /// </summary>
        public static void DeleteCertificate(string storeName, StoreLocation storeScope, X509Certificate2 x509)
        {
            X509Store store = GetStore(storeName, storeScope, false);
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
        /// Removes the first certificate with that thumbprint and does nothing when none matches;
        /// FindCertInStore also returns null when the store could not be opened.
        /// </summary>
        public static void DeleteCertificate(string storeName, StoreLocation storeScope, string certHash)
        {
            X509Store store = GetStore(storeName, storeScope, false);
            try
            {
                X509Certificate2 cert = FindCertInStore(store, X509FindType.FindByThumbprint, certHash);
                if (cert != null)
                    store.Remove(cert);
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Pairs with GetFirstNewCert: taking this list before a step that adds a certificate and
        /// passing it in afterwards finds the added one. A store that won't open gives an empty
        /// list, not null.
        /// </summary>
        public static List<string> GetAllStoreCertHashes(string storeName, StoreLocation storeScope)
        {
            List<string> hashes = new List<string>();
            X509Store store = GetStore(storeName, storeScope, true);
            if (store != null)
            {
                try
                {
                    foreach (X509Certificate2 cert in store.Certificates)
                        hashes.Add(cert.GetCertHashString());
                }
                finally
                {
                    if (store != null)
                        store.Close();
                }
            }
            return hashes;
        }

        /// <summary>
        /// Returns the first certificate whose thumbprint is not in existingCertHashes; both sides
        /// come from GetCertHashString, so the strings line up. With hashes [A, B] and a store
        /// holding A, B, C, it returns C; when every certificate was already listed it returns
        /// null.
        /// </summary>
        public static X509Certificate2 GetFirstNewCert(string storeName, StoreLocation storeScope, List<string> existingCertHashes)
        {
            X509Store store = GetStore(storeName, storeScope, true);
            try
            {
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    if (!existingCertHashes.Contains(cert.GetCertHashString()))
                        return cert;
                }
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
            return null;
        }

        public static X509Certificate2 CreateSelfSignedSslCert(string hostOrIP, params string[] subjectItems)
        {
            if (string.IsNullOrEmpty(hostOrIP))
                throw new Exception("Host or IP address need to be specified for SSL server certificate.");

            StringBuilder subject = new StringBuilder();
            subject.AppendFormat("CN={0}", hostOrIP);
            foreach (string item in subjectItems)
            {
                // Only the presence of '=' is checked; the item text is otherwise copied as is.
                if (!item.Contains("="))
                    throw new Exception(string.Format("\"{0}\" is invalid format of the certificate subject element. Must be \"X=Something\".", item));
                subject.AppendFormat(", {0}", item);
            }
            string dn = subject.ToString();

            X509Certificate2 signingCert = FindTempSigningCert();
            // Whether the signing certificate already existed decides below whether a failure is
            // retried.
            bool signingCertExisted = signingCert != null;
            if (signingCert == null)
                signingCert = GetObnoRelTempSigningCert();
            string signingCertHash = signingCert.GetCertHashString();

            try
            {
                return CreateSelfSignedCert(signingCertHash, "MY", StoreLocation.LocalMachine, dn);
            }
            catch
            {
                // When the signing certificate was created by this call the error is rethrown; an
                // existing one is removed from LocalMachine ROOT, recreated, and signing is tried
                // once more, with a second failure propagating.
                if (!signingCertExisted)
                    throw;

                DeleteCertificate("ROOT", StoreLocation.LocalMachine, signingCertHash);
                signingCert = GetObnoRelTempSigningCert();
                signingCertHash = signingCert.GetCertHashString();
                return CreateSelfSignedCert(signingCertHash, "MY", StoreLocation.LocalMachine, dn);
            }
        }

        /// <summary>
        /// Makes a certificate from a fresh request for DN and signs it. With no signingCertHash
        /// the request signs itself and the result is moved into LocalMachine ROOT through a
        /// temporary pfx; with a hash it is signed by the ROOT certificate with that thumbprint and
        /// not moved. storeName is only checked against MY and ROOT and used by the cleanup below.
        /// </summary>
        public static X509Certificate2 CreateSelfSignedCert(string signingCertHash, string storeName, StoreLocation storeScope, string DN)
        {
            if (string.IsNullOrEmpty(DN))
                throw new ArgumentNullException("DN", "Certificate subject must be specified.");
            if (storeName != "MY" && storeName != "ROOT")
                throw new ArgumentException("Only MY and ROOT stores are supported", "storeName");

            X509Certificate2 requestCert;
            // requestCert receives the pending request certificate; its hash names the
            // self-signing key and, on failure, the entry to delete from the REQUEST store.
            string csr = CSR.GenerateCSR(default(CertificateType?), true, DN, 1, false, out requestCert);

            X509Certificate2 newCert;
            try
            {
                string signedCert;
                string certName;
                if (string.IsNullOrEmpty(signingCertHash))
                    signedCert = Signer.Sign(csr, 36500, requestCert.GetCertHash(), "REQUEST", out certName);
                else
                    signedCert = Signer.Sign(csr, 36500, signingCertHash, "ROOT", out certName);
                newCert = CSR.MergeX509(signedCert);
            }
            catch
            {
                // Removes the pending request so a failed signing does not leave it in the REQUEST
                // store, then rethrows.
                DeleteCertificate("REQUEST", storeScope, requestCert.GetCertHashString());
                throw;
            }

            // Only the self-signed case moves the certificate: export from MY with its key, import
            // into LocalMachine ROOT, then delete the MY copy.
            if (string.IsNullOrEmpty(signingCertHash))
            {
                string pfxPath = null;
                try
                {
                    try
                    {
                        // A new file of this user's, and a password of this call's, keep the key from others.
                        pfxPath = Path.GetTempFileName();
                        string pfxPassword = Guid.NewGuid().ToString("N");
                        ExportCertToFile("MY", storeScope, newCert.GetCertHashString(), pfxPath, X509ContentType.Pfx, pfxPassword);
                        CapiCert.ImportPfxIntoLocalMachineStore(pfxPath, pfxPassword, true, "ROOT");
                        DeleteCertificate("MY", storeScope, newCert.GetCertHashString());
                    }
                    catch
                    {
                        // If any move step fails, the new certificate is deleted from storeName
                        // before the error propagates.
                        DeleteCertificate(storeName, storeScope, newCert.GetCertHashString());
                        throw;
                    }
                }
                finally
                {
                    // The temporary pfx may hold the private key, so it is removed whether or not
                    // the move succeeded; File.Exists returns false for a null path, which covers
                    // GetTempFileName throwing.
                    if (File.Exists(pfxPath))
                        File.Delete(pfxPath);
                }
            }
            return newCert;
        }

        /// <summary>
        /// Returns the existing temporary signing certificate, creating it in LocalMachine ROOT
        /// only when none is found.
        /// </summary>
        public static X509Certificate2 GetObnoRelTempSigningCert()
        {
            X509Certificate2 cert = FindTempSigningCert();
            if (cert != null)
                return cert;
            return CreateObnoRelSelfSigningCert();
        }

        /// <summary>
        /// FindBySubjectName matches substrings of the subject, so any ROOT certificate whose
        /// subject contains this CN text counts; the store is opened read-write through the
        /// four-argument FindCert.
        /// </summary>
        private static X509Certificate2 FindTempSigningCert()
        {
            return FindCert("ROOT", StoreLocation.LocalMachine, X509FindType.FindBySubjectName, obnorelSelfSigningCertCN);
        }

        /// <summary>
        /// Passes no signing hash, so the certificate signs itself and ends up in LocalMachine
        /// ROOT.
        /// </summary>
        private static X509Certificate2 CreateObnoRelSelfSigningCert()
        {
            string dn = string.Format("CN={0}, Description=Temporary signing certificate for making test SSL certificates.", obnorelSelfSigningCertCN);
            return CreateSelfSignedCert(null, "ROOT", StoreLocation.LocalMachine, dn);
        }

        public static string GetCNValue(string subj)
        {
            return GetSubjectPartValue(subj, "CN");
        }

        /// <summary>
        /// Splits on every comma and then on '=', comparing names case-sensitively. For "CN=web01,
        /// O=Test" and partName "O", the parts are "CN=web01" and " O=Test", trimmed to "O=Test",
        /// giving "Test"; a part with a second '=' has three pieces and is skipped, and a missing
        /// name gives null.
        /// </summary>
        public static string GetSubjectPartValue(string subj, string partName)
        {
            if (string.IsNullOrEmpty(subj) || string.IsNullOrEmpty(partName))
                return null;

            string[] parts = subj.Split(new char[] { ',' });
            foreach (string part in parts)
            {
                string[] nameValue = part.Trim().Split(new char[] { '=' });
                if (nameValue.Length == 2 && nameValue[0] == partName)
                    return nameValue[1];
            }
            return null;
        }

        /// <summary>
        /// FindBySubjectName also matches subjects that merely contain CN, so the loop keeps only
        /// exact CN matches issued by the temporary signing certificate. Certificates come from
        /// LocalMachine MY; the result is null when the CN is empty, the store won't open, or
        /// nothing qualifies.
        /// </summary>
        public static X509Certificate2 FindSelfSignedCertByCN(string CN)
        {
            X509Certificate2Collection certs = FindCertificates("MY", StoreLocation.LocalMachine, X509FindType.FindBySubjectName, CN);
            if (certs == null)
                return null;

            foreach (X509Certificate2 cert in certs)
            {
                string subjectCN = GetCNValue(cert.Subject);
                if (subjectCN != CN)
                    continue;

                string issuerCN = GetCNValue(cert.Issuer);
                if (issuerCN == obnorelSelfSigningCertCN)
                    return cert;
            }
            return null;
        }

        /// <summary>
        /// SHA-1 of the encoded public key bytes as uppercase hex, two digits per byte, giving 40
        /// characters for the 20-byte digest; it depends only on the key, not on the rest of the
        /// certificate.
        /// </summary>
        public static string GetCertPublicKeyHash(X509Certificate2 cert)
        {
            byte[] hash;
            lock (sha1)
            {
                hash = sha1.ComputeHash(cert.PublicKey.EncodedKeyValue.RawData);
            }

            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.AppendFormat("{0:X2}", b);
            return sb.ToString();
        }

        /// <summary>
        /// Null when the certificate is not yet valid. Otherwise counts from today's midnight to
        /// NotAfter, truncated toward zero, so NotAfter 10.5 days after midnight gives 10 and an
        /// expired certificate gives zero or a negative number.
        /// </summary>
        public static int? DaysToExpiration(X509Certificate2 cert)
        {
            if (cert.NotBefore > DateTime.Now)
                return null;

            TimeSpan remaining = cert.NotAfter - DateTime.Today;
            return (int)remaining.TotalDays;
        }

        /// <summary>
        /// Shared between GetPrivateKeyAsync and its worker thread: the caller fills cert and the
        /// two events, the worker writes pkey, and the caller reads pkey only after done is
        /// signalled.
        /// </summary>
        private sealed class PrivateKeyGetter
        {
            public AsymmetricAlgorithm pkey;
            public ManualResetEvent entered;
            public ManualResetEvent done;
            public X509Certificate2 cert;

            public void GetPrivateKey()
            {
                // Touches the public key before signalling entered, so that work also stays
                // outside the caller's timeout.
                cert.PublicKey.ToString();
                entered.Set();
                // A throw is logged and leaves pkey null, and done is still set afterwards so the
                // caller returns at once instead of waiting out the timeout.
                try
                {
                    pkey = cert.PrivateKey;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Failed to get Private Key of certificate {0} due to:\r\n{1}", cert.GetCertHashString(), ex);
                }
                done.Set();
            }
        }
    }
}
