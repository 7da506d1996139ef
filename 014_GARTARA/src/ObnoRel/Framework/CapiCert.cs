/*
 * Bridges CAPICOM certificate objects and .NET X509Certificate values, and runs lookups, imports,
 * exports and deletions against local machine certificate stores. Crossing between the two
 * libraries goes through base64 DER text: .NET to CAPICOM imports the raw data, and CAPICOM to
 * .NET exports it and decodes it into a new X509Certificate2. Helpers that use a store open it, do
 * one operation and close its handle in a finally block. Only CapiOpenLocalMachineStore hands back
 * a store that is still open. A CapiCert owns its CAPICOM certificate context and frees it on
 * Dispose.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

using CAPICOM;

namespace ObnoRel.Framework
{
    /// <summary>
    /// Wraps a CAPICOM certificate and provides helpers for working with the
    /// local machine certificate stores.
    /// </summary>
    public class CapiCert : IDisposable
    {
        /// <summary>
        /// PEM header including its CRLF, so CertFromBase64Text strips the header and its line
        /// break together; a header followed by a bare LF does not match.
        /// </summary>
        public const string certPrefix = "-----BEGIN CERTIFICATE-----\r\n";
        /// <summary>
        /// PEM footer with no line break; CertFromBase64Text trims trailing whitespace first so
        /// this can match at the very end of the text.
        /// </summary>
        public const string certSuffix = "-----END CERTIFICATE-----";
        /// <summary>
        /// The wrapped CAPICOM certificate, set to null by Dispose; after that, converting to
        /// CertificateClass or X509Certificate yields null and Display throws
        /// NullReferenceException.
        /// </summary>
        private CertificateClass capiCert;
        /// <summary>
        /// Copies the certificate into a new CAPICOM object by importing its raw DER bytes as
        /// base64 text; the .NET object is not kept.
        /// </summary>
        public CapiCert(X509Certificate cert)
        {
            byte[] certData = cert.GetRawCertData();
            string encoded = Convert.ToBase64String(certData);
            capiCert = new CertificateClass();
            capiCert.Import(encoded);
        }
        /// <summary>
        /// Wraps the given object without copying, so disposing this wrapper frees the caller's
        /// certificate context too.
        /// </summary>
        public CapiCert(CertificateClass cert)
        {
            capiCert = cert;
        }
        public static implicit operator CertificateClass(CapiCert cert)
        {
            if (cert == null)
                return null;
            return cert.capiCert;
        }
        /// <summary>
        /// Null stays null; any other value is wrapped, not copied, which lets ToCapiCert and
        /// CreateFromData return a CertificateClass where a CapiCert is expected.
        /// </summary>
        public static implicit operator CapiCert(CertificateClass capiCert)
        {
            if (capiCert == null)
                return null;
            return new CapiCert(capiCert);
        }
        /// <summary>
        /// Round-trips through base64 DER: the CAPICOM export is decoded to bytes and loaded as a
        /// new X509Certificate2 that does not depend on the CAPICOM object. Null in gives null out.
        /// </summary>
        public static X509Certificate2 CapiComCertToDotNet(ICertificate2 capiCert)
        {
            if (capiCert == null)
                return null;
            string enc = capiCert.Export(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);
            return new X509Certificate2(Convert.FromBase64String(enc));
        }
        /// <summary>
        /// The result is built from exported data, so it stays usable after this wrapper is
        /// disposed; OpenX509FromStore relies on that.
        /// </summary>
        public static implicit operator X509Certificate( CapiCert cert)
        {
            if (cert == null)
                return null;
            return CapiComCertToDotNet(cert.capiCert);
        }
        public CertificateClass CapiComCert
        {
            get
            {
                return capiCert;
            }
        }
        /// <summary>
        /// Explicit implementation, reached through IDisposable or a using block; nulling the field
        /// makes a second call do nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (capiCert != null)
            {
                capiCert.FreeContext(capiCert.CertContext);
                capiCert = null;
            }
        }
        public void Display()
        {
            capiCert.Display();
        }
        /// <summary>
        /// The caller must close the returned store with CloseHandle; MAXIMUM_ALLOWED asks for the
        /// highest access the process is granted.
        /// </summary>
        public static StoreClass CapiOpenLocalMachineStore(string storeName)
        {
            StoreClass store = new StoreClass();
            store.Open(
                CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE,
                storeName,
                CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED);
            return store;
        }
        public static ICertificate2 OpenCertQuick(string storeName, string certHash)
        {
            // Upper-casing both sides makes the thumbprint match case-insensitive; a null hash
            // throws here, before any store is opened.
            certHash = certHash.ToUpper();
            var store = CapiOpenLocalMachineStore(storeName);
            try
            {
                // The walk runs from the last element down and returns the first match met, so
                // duplicates resolve to the later entry; an empty store skips the loop and yields
                // null, and the finally closes the store even on the early return.
                ICertificate2 cert = null;
                // The collection is indexed from one.
                for (int i = store.IStore_get_Certificates().Count; i > 0; --i)
                {
                    cert = (ICertificate2)store.IStore_get_Certificates()[i];

                    string thumb = cert.Thumbprint.ToUpper();
                    if (thumb == certHash)
                        return cert;
                }
                return null;
            }
            finally
            {
                store.CloseHandle(store.StoreHandle);
            }
        }
        /// <summary>
        /// Finds one valid certificate whose subject name matches and wraps it; no match gives
        /// null, several throw from FindCertBy.
        /// </summary>
        public static CapiCert FindCertBySubjectName(string storeName, string subj)
        {
            ICertificate2 capiCert = FindCertBySubjectNameInternal(storeName, subj);
            return ToCapiCert(capiCert);
        }
        /// <summary>
        /// Returning the CapiCert as X509Certificate goes through the implicit operator, which
        /// produces a .NET copy.
        /// </summary>
        public static X509Certificate FindX509CertBySubjectName(string storeName, string subj)
        {
            var cert = FindCertBySubjectName(storeName, subj);
            if (cert == null)
                return null;
            return cert;
        }
        private static ICertificate2 FindCertBySubjectNameInternal(string storeName, string subj)
        {
            return FindCertBy(CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_SUBJECT_NAME, storeName, subj);
        }
        /// <summary>
        /// Find's third argument limits matches to valid certificates. Exactly one match is
        /// returned; zero gives null, and two or more throw with the search text and store name.
        /// </summary>
        public static ICertificate2 FindCertBy(CAPICOM_CERTIFICATE_FIND_TYPE searchBy, string storeName, string searchFor)
        {
            var store = CapiOpenLocalMachineStore(storeName);
            try
            {
                ICertificates2 certs = (ICertificates2)store.Certificates;
                certs = certs.Find(searchBy, searchFor, true);

                if (certs.Count == 0)
                    return null;

                if (certs.Count > 1)
                    throw new Exception( string.Format("Ambiguity: found multiple certificates with \"{0}\" in store \"{1}\".",
                        searchFor, storeName));

                // Count is exactly 1 here, so the enumeration yields the single match on its first
                // step.
                foreach (ICertificate2 cert in certs)
                {
                    return cert;
                }
                // Impossible.
                return null;
            }
            finally
            {
                store.CloseHandle(store.StoreHandle);
            }
        }
        /// <summary>
        /// A CertificateClass instance is wrapped directly and shares the object; any other
        /// ICertificate2 implementation is copied into a new CertificateClass through a base64
        /// export and import.
        /// </summary>
        private static CapiCert ToCapiCert(ICertificate2 cert)
        {
            if (cert == null)
                return null;
            if (cert is CertificateClass)
                return (CapiCert)((CertificateClass)cert);
            else
            {
                CertificateClass capiCert = new CertificateClass();
                string b64 = cert.Export(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);
                capiCert.Import(b64);
                return (CapiCert)capiCert;
            }
        }
        public static CapiCert OpenFromStore(string storeName, string certHash)
        {
            ICertificate2 cert = OpenCertQuick(storeName, certHash);
            return ToCapiCert(cert);
        }
        /// <summary>
        /// The return value is converted to a copied .NET certificate before the using block
        /// disposes the wrapper, so freeing the CAPICOM context does not affect the result; a
        /// failed lookup passes through as null.
        /// </summary>
        public static X509Certificate OpenX509FromStore(string storeName, string certHash)
        {
            using (CapiCert cert = OpenFromStore(storeName, certHash))
                return cert;
        }
        /// <summary>
        /// Searches an upper-cased copy so "cn=" also matches, then cuts from after the tag to the
        /// next comma. Example: "CN=web01, OU=Ops" gives start 3 and end 8 and returns "web01";
        /// with no comma the rest of the string comes back, and with no CN= the whole input does.
        /// </summary>
        public static string GetCNValue(string subj)
        {
            // subj is in the format: "CN=John Doe, ou=Sale Representative\r\n"
            int start = subj.ToUpper().IndexOf("CN=");
            if (start < 0)
                return subj;
            start += 3;
            int end = subj.IndexOf(',', start);
            if (end < 0)
                return subj.Substring(start);
            return subj.Substring(start, end - start);
        }
        public static bool StoreHasPrivateKeyCert(string storeName, CertificateType purpose, bool checkValidOnly)
        {
            return GetStoreCertificates(storeName, purpose, checkValidOnly).Count > 0;
        }
        /// <summary>
        /// Collects .NET copies of the store's certificates that have a private key. When the
        /// purpose maps to a non-empty policy string, the set is first narrowed to that application
        /// policy, with checkValidOnly as Find's valid-only flag; otherwise the store's whole set
        /// is considered.
        /// </summary>
        public static X509CertificateCollection GetStoreCertificates(string storeName,
            CertificateType purpose, bool checkValidOnly)
        {
            X509CertificateCollection result = new X509CertificateCollection();
            var store = CapiOpenLocalMachineStore(storeName);
            try
            {
                ICertificates2 certs = (ICertificates2)store.Certificates;
                if (certs.Count == 0)
                    return result;

                string purposeStr = X509CertHelper.CertTypeToString(purpose);
                if (purposeStr != null && purposeStr.Length > 0)
                    certs = certs.Find(
                        CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_APPLICATION_POLICY,
                        purposeStr,
                        checkValidOnly);
                if (certs.Count == 0)
                    return result;

                for (int i = certs.Count; i > 0; --i)
                {
                    // The collection is indexed from one.
                    ICertificate2 cert = (ICertificate2)certs[i];
                    // Certificates with no associated private key are skipped; the downward loop
                    // puts the result in reverse collection order.
                    if (cert.HasPrivateKey())
                    {
                        // translate to X509Cert
                        result.Add(CapiComCertToDotNet(cert));
                    }
                }
                return result;
            }
            finally
            {
                store.CloseHandle(store.StoreHandle);
            }
        }
        // See: http://stackoverflow.com/questions/268765/how-can-i-programmatically-check-if-a-certificate-is-for-client-authentication
        public static OIDs GetEffectiveApplicationPolicies(ICertificate2 cert)
        {
            // Building the chain lets CAPICOM report the application policies in effect for the
            // chain, not only those written in the leaf certificate.
            ChainClass chain = new ChainClass();
            chain.Build(cert);
            return chain.ApplicationPolicies();
        }
        public static bool HasEffectivePurpose(ICertificate2 cert, CAPICOM_OID oid)
        {
            OIDs oids = GetEffectiveApplicationPolicies(cert);
            if (oids == null)
                return false;
            foreach (OID appOid in oids)
            {
                // A policy matches when its Name equals the requested OID, or when its value is
                // this fixed OID, whatever purpose was asked for.
                if (appOid.Name == oid ||
                    appOid.Value == "1.3.6.1.4.1.311.10.12.1")
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Because of that fixed OID in HasEffectivePurpose, this and the server check can both be
        /// true for the same certificate.
        /// </summary>
        public static bool HasEffectiveClientPurpose(ICertificate2 cert)
        {
            return HasEffectivePurpose(cert, CAPICOM_OID.CAPICOM_OID_CLIENT_AUTH_EKU);
        }
        public static bool HasEffectiveServerPurpose(ICertificate2 cert)
        {
            return HasEffectivePurpose(cert, CAPICOM_OID.CAPICOM_OID_SERVER_AUTH_EKU);
        }
        public static X509Certificate2 CertFromBase64Text(string certText)
        {
            certText = certText.TrimEnd(); // a file's last line ends in a line break
            // Example: for a trimmed PEM block of length L, headerPos is 29 (a 27-character header
            // plus CRLF) and length is L - 25 - 29, with 25 for the footer. The body keeps its
            // inner line breaks, which Convert.FromBase64String skips as whitespace.
            int headerPos = 0;
            int length = -1;
            if (certText.StartsWith(certPrefix))
                headerPos = certPrefix.Length;
            if (certText.EndsWith(certSuffix))
                length = certText.Length - certSuffix.Length - headerPos;
            else
                length = certText.Length - headerPos;
            // When neither header nor footer is present the text is passed to the decoder
            // unchanged.
            if (length != certText.Length)
            {
                certText = certText.Substring(headerPos, length);
            }
            return new X509Certificate2( Convert.FromBase64String(certText));
        }

        /// <summary>
        /// Reads the whole file and decodes it with or without PEM header and footer.
        /// </summary>
        public static X509Certificate2 LoadCertFromFile(string certFilePath)
        {
            string certText;
            using (StreamReader sr = new StreamReader(certFilePath))
            {
                certText = sr.ReadToEnd();
            }
            return CertFromBase64Text(certText);
        }
        /// <summary>
        /// Opens read-write because Import adds to the store; Open sits outside the try, so a
        /// failed open leaves no handle to close.
        /// </summary>
        public static void ImportCertIntoStore(string certData, string storeName)
        {
            StoreClass store = new StoreClass();
            store.Open(
                CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE, storeName,
                CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_WRITE);

            try
            {
                store.Import(certData);
            }
            finally
            {
                store.CloseHandle(store.StoreHandle);
            }
        }
        /// <summary>
        /// Passes the file's full text to Import unchanged, so no PEM stripping happens here,
        /// unlike LoadCertFromFile.
        /// </summary>
        public static void ImportCertFileIntoStore(string certFilePath, string storeName)
        {
            string certText;
            using (StreamReader sr = new StreamReader(certFilePath))
            {
                certText = sr.ReadToEnd();
            }
            ImportCertIntoStore(certText, storeName);
        }
        /// <summary>
        /// Loads the PFX with default key storage into the local machine key location; the returned
        /// object is not placed in any store.
        /// </summary>
        public static CertificateClass OpenCertFromPfx(string certFilePath, string password)
        {
            CAPICOM_KEY_STORAGE_FLAG keyStorageFlag = CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_DEFAULT;
            CertificateClass capiCert = new CertificateClass();

            capiCert.Load(certFilePath, password, keyStorageFlag,
                CAPICOM_KEY_LOCATION.CAPICOM_LOCAL_MACHINE_KEY);
            return capiCert;
        }
        public static X509Certificate2 OpenX509CertFromPfx( string certFilePath, string password)
        {
            var capiCert = OpenCertFromPfx(certFilePath, password);
            return CapiComCertToDotNet(capiCert);
        }
        /// <summary>
        /// Loads the PFX once to read its thumbprint. If it has a private key and that thumbprint
        /// is already in the store, the existing entry is returned and nothing is imported;
        /// otherwise the file is loaded into the store and the store is searched again.
        /// </summary>
        public static X509Certificate2 ImportPfxIntoLocalMachineStore(string certFilePath, string password, bool makePrivateKeyExportable,
            string storeName = "MY")
        {
            X509Certificate2 cert;
            CertificateClass capiCert = OpenCertFromPfx(certFilePath, password);
            // Return if there is no private key.
            if (!capiCert.HasPrivateKey())
                return CapiComCertToDotNet(capiCert);
            string certHashStr = capiCert.Thumbprint;
            X509Store checkStore = X509CertHelper.FindCertByHash(storeName,
                StoreLocation.LocalMachine, out cert, certHashStr);
            try
            {
                if (cert != null)
                    return cert;
            }
            finally
            {
                // FindCertByHash returns the opened X509Store, which is closed whether or not a
                // match was found.
                if (checkStore != null)
                    checkStore.Close();
            }
            // Not found: import it into the store.
            StoreClass store = CapiOpenLocalMachineStore(storeName);
            // Only this import step honors makePrivateKeyExportable; the earlier OpenCertFromPfx
            // load used default storage.
            CAPICOM_KEY_STORAGE_FLAG storageFlag = makePrivateKeyExportable ?
                CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_EXPORTABLE
                : CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_DEFAULT;
            try
            {
                store.Load(certFilePath, password, storageFlag);
            }
            finally
            {
                store.CloseHandle(store.StoreHandle);
            }
            try
            {
                checkStore = X509CertHelper.FindCertByHash(storeName, StoreLocation.LocalMachine,
                    out cert, certHashStr);
            }
            finally
            {
                if (checkStore != null)
                    checkStore.Close();
            }
            return cert;
        }
        /// <summary>
        /// The new CAPICOM object is wrapped through the implicit operator; the caller owns the
        /// result and should dispose it.
        /// </summary>
        internal static CapiCert CreateFromData(string certData)
        {
            CertificateClass capiCert = new CertificateClass();
            capiCert.Import(certData);
            return capiCert;
        }
        /// <summary>
        /// Writes only the end-entity certificate, password-protected, and returns the wrapper for
        /// the caller to use or dispose.
        /// </summary>
        public static CapiCert ExportToPfx(string certData, string filename, string password)
        {
            CapiCert cert = CreateFromData(certData);
            cert.CapiComCert.Save(
                filename, password, CAPICOM_CERTIFICATE_SAVE_AS_TYPE.CAPICOM_CERTIFICATE_SAVE_AS_PFX,
                CAPICOM_CERTIFICATE_INCLUDE_OPTION.CAPICOM_CERTIFICATE_INCLUDE_END_ENTITY_ONLY);
            return cert;
        }
        public static void DeleteCertFromStore(string storeName, CertificateClass capiCert)
        {
            StoreClass store = new StoreClass();
            store.Open(
                CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE,
                storeName,
                CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED);
            try
            {
                store.Remove(capiCert);
            }
            finally
            {
                store.CloseHandle(store.StoreHandle);
            }
        }
        public static void DeleteCertFromStore2(string storeName, string signedCert)
        {
            using (CapiCert cert = CreateFromData(signedCert))
            {
                DeleteCertFromStore(storeName, cert.CapiComCert);
            }
        }
        /// <summary>
        /// The export runs before the removal from MY, so an export that throws leaves the store
        /// entry in place; the using block then frees the context.
        /// </summary>
        public static void MoveCertToPfxFile(string certData, string filename, string password)
        {
            using (CapiCert cert = ExportToPfx(certData, filename, password))
            {
                DeleteCertFromStore("MY", cert.CapiComCert);
            }
        }
    }
}
