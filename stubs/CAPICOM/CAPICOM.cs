// Stand-in for CAPICOM (capicom.dll), the Windows COM library of certificates and certificate stores,
// which cannot be had here. Only the members that ObnoRel.Framework calls, doing the work with .NET's
// X509 classes and the machine's certificate stores (Mono keeps them in files).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CAPICOM
{
    public enum CAPICOM_ENCODING_TYPE { CAPICOM_ENCODE_BASE64 = 0, CAPICOM_ENCODE_BINARY = 1 }
    public enum CAPICOM_STORE_LOCATION { CAPICOM_LOCAL_MACHINE_STORE = 1, CAPICOM_CURRENT_USER_STORE = 2 }
    public enum CAPICOM_STORE_OPEN_MODE { CAPICOM_STORE_OPEN_READ_ONLY = 0, CAPICOM_STORE_OPEN_READ_WRITE = 1, CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED = 2 }
    public enum CAPICOM_CERTIFICATE_FIND_TYPE { CAPICOM_CERTIFICATE_FIND_SHA1_HASH = 0, CAPICOM_CERTIFICATE_FIND_SUBJECT_NAME = 1, CAPICOM_CERTIFICATE_FIND_APPLICATION_POLICY = 7 }
    public enum CAPICOM_KEY_STORAGE_FLAG { CAPICOM_KEY_STORAGE_DEFAULT = 0, CAPICOM_KEY_STORAGE_EXPORTABLE = 1 }
    public enum CAPICOM_KEY_LOCATION { CAPICOM_CURRENT_USER_KEY = 0, CAPICOM_LOCAL_MACHINE_KEY = 1 }
    public enum CAPICOM_CERTIFICATE_SAVE_AS_TYPE { CAPICOM_CERTIFICATE_SAVE_AS_PFX = 0, CAPICOM_CERTIFICATE_SAVE_AS_CER = 1 }
    public enum CAPICOM_CERTIFICATE_INCLUDE_OPTION { CAPICOM_CERTIFICATE_INCLUDE_END_ENTITY_ONLY = 2 }
    public enum CAPICOM_OID { CAPICOM_OID_OTHER = 0, CAPICOM_OID_SERVER_AUTH_EKU = 1, CAPICOM_OID_CLIENT_AUTH_EKU = 2 }

    public interface ICertificate2
    {
        string Thumbprint { get; }
        string SubjectName { get; }
        PrivateKey PrivateKey { get; }
        string Export(CAPICOM_ENCODING_TYPE encodingType);
        bool HasPrivateKey();
        void Display();
    }

    public class PrivateKey
    {
        internal PrivateKey(CspKeyContainerInfo info, string containerName)
        {
            ProviderName = info.ProviderName;
            ContainerName = containerName;
            ProviderType = info.ProviderType;
            KeySpec = (int)info.KeyNumber;
        }
        public string ProviderName { get; }
        public string ContainerName { get; }
        public int ProviderType { get; }
        public int KeySpec { get; }
    }

    public class CertificateClass : ICertificate2
    {
        static readonly Dictionary<int, CertificateClass> contexts = new Dictionary<int, CertificateClass>();
        static int lastContext;
        internal X509Certificate2 cert;

        public CertificateClass() { }
        internal CertificateClass(X509Certificate2 cert) { this.cert = cert; }

        /// <summary>Reads a certificate from base64 text, with or without its PEM header and footer.</summary>
        public void Import(string encodedCertificate)
        {
            cert = new X509Certificate2(Decode(encodedCertificate));
        }

        /// <summary>
        /// Always base64 of the DER bytes: encodingType is ignored here, unlike CAPICOM, which
        /// returns binary for CAPICOM_ENCODE_BINARY.
        /// </summary>
        public string Export(CAPICOM_ENCODING_TYPE encodingType) => Convert.ToBase64String(cert.RawData);
        public string Thumbprint => cert.Thumbprint;
        public string ICertificate_get_Thumbprint() => cert.Thumbprint;
        public string SubjectName => cert.Subject;
        public bool HasPrivateKey() => cert.HasPrivateKey;
        public PrivateKey PrivateKey => new PrivateKey(((RSACryptoServiceProvider)cert.PrivateKey).CspKeyContainerInfo, MonoKeys.KeyContainerName(cert));

        /// <summary>A handle to this certificate that stays valid until FreeContext.</summary>
        public int CertContext
        {
            get
            {
                lock (contexts)
                {
                    contexts[++lastContext] = this;
                    return lastContext;
                }
            }
        }

        public void FreeContext(int context)
        {
            lock (contexts)
                contexts.Remove(context);
        }

        public void Display()
        {
            // Shows the certificate as text in a message box, not the Windows certificate dialog
            // that CAPICOM opens.
            System.Windows.Forms.MessageBox.Show(cert.ToString(true), "Certificate");
        }

        public void Load(string fileName, string password, CAPICOM_KEY_STORAGE_FLAG keyStorageFlag, CAPICOM_KEY_LOCATION keyLocation)
        {
            cert = OpenPfx(fileName, password, keyStorageFlag, keyLocation == CAPICOM_KEY_LOCATION.CAPICOM_LOCAL_MACHINE_KEY);
        }

        public void Save(string fileName, string password, CAPICOM_CERTIFICATE_SAVE_AS_TYPE saveAs, CAPICOM_CERTIFICATE_INCLUDE_OPTION includeOption)
        {
            // includeOption is ignored in this stub.
            byte[] data = saveAs == CAPICOM_CERTIFICATE_SAVE_AS_TYPE.CAPICOM_CERTIFICATE_SAVE_AS_PFX ? cert.Export(X509ContentType.Pfx, password) : cert.RawData;
            System.IO.File.WriteAllBytes(fileName, data);
        }

        internal static byte[] Decode(string text)
        {
            var lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("-----"));
            return Convert.FromBase64String(string.Concat(lines));
        }

        /// <summary>A wrong password fails with ERROR_INVALID_PASSWORD, as the COM library reports it.</summary>
        internal static X509Certificate2 OpenPfx(string fileName, string password, CAPICOM_KEY_STORAGE_FLAG keyStorageFlag, bool machineKey)
        {
            var flags = X509KeyStorageFlags.PersistKeySet | (machineKey ? X509KeyStorageFlags.MachineKeySet : X509KeyStorageFlags.UserKeySet);
            if (keyStorageFlag == CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_EXPORTABLE)
                flags |= X509KeyStorageFlags.Exportable;
            try
            {
                return new X509Certificate2(fileName, password, flags);
            }
            catch (CryptographicException ex)
            {
                throw new COMException("The specified network password is not correct. " + ex.Message, unchecked((int)0x80070056));
            }
        }
    }

    public interface ICertificates2 : IEnumerable
    {
        int Count { get; }
        object this[int index] { get; }
        ICertificates2 Find(CAPICOM_CERTIFICATE_FIND_TYPE findType, object criteria, bool findValidOnly);
    }

    public class CertificatesClass : ICertificates2
    {
        readonly X509Certificate2Collection certs;
        internal CertificatesClass(X509Certificate2Collection certs) { this.certs = certs; }

        public int Count => certs.Count;
        /// <summary>1-based, as in the COM collection.</summary>
        public object this[int index] => new CertificateClass(certs[index - 1]);

        public ICertificates2 Find(CAPICOM_CERTIFICATE_FIND_TYPE findType, object criteria, bool findValidOnly)
        {
            X509FindType type = findType == CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_SHA1_HASH ? X509FindType.FindByThumbprint
                : findType == CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_SUBJECT_NAME ? X509FindType.FindBySubjectName
                : X509FindType.FindByApplicationPolicy;
            return new CertificatesClass(certs.Find(type, criteria, findValidOnly));
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
    }

    public class StoreClass
    {
        X509Store store;
        bool machine;

        public int StoreHandle => store == null ? 0 : 1;

        public void Open(CAPICOM_STORE_LOCATION storeLocation, string storeName, CAPICOM_STORE_OPEN_MODE openMode)
        {
            machine = storeLocation == CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE;
            store = new X509Store(storeName, machine ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            store.Open(openMode == CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_ONLY ? OpenFlags.ReadOnly : OpenFlags.ReadWrite);
        }

        public ICertificates2 Certificates => new CertificatesClass(store.Certificates);
        public ICertificates2 IStore_get_Certificates() => Certificates;

        public void CloseHandle(int storeHandle)
        {
            store.Close();
            store = null;
        }

        public void Import(string encodedStore)
        {
            store.Add(new X509Certificate2(CertificateClass.Decode(encodedStore)));
        }

        /// <summary>Imports the certificate of a PFX file with its private key.</summary>
        public void Load(string fileName, string password, CAPICOM_KEY_STORAGE_FLAG keyStorageFlag)
        {
            // keyStorageFlag is ignored here and the key is always loaded exportable, whereas
            // CAPICOM uses the flag given.
            X509Certificate2 cert = CertificateClass.OpenPfx(fileName, password, CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_EXPORTABLE, machine);
            if (cert.HasPrivateKey)
                MonoKeys.AddWithKey(store, cert, (RSA)cert.PrivateKey);
            else
                store.Add(cert);
        }

        public void Remove(ICertificate2 certificate)
        {
            foreach (X509Certificate2 c in store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false))
                store.Remove(c);
        }
    }

    public interface IOID
    {
        CAPICOM_OID Name { get; }
        string Value { get; }
    }

    public class OID : IOID
    {
        internal OID(string value)
        {
            Value = value;
            Name = value == "1.3.6.1.5.5.7.3.1" ? CAPICOM_OID.CAPICOM_OID_SERVER_AUTH_EKU
                : value == "1.3.6.1.5.5.7.3.2" ? CAPICOM_OID.CAPICOM_OID_CLIENT_AUTH_EKU : CAPICOM_OID.CAPICOM_OID_OTHER;
        }
        public CAPICOM_OID Name { get; }
        public string Value { get; }
    }

    public class OIDs : List<OID> { }

    public class ChainClass
    {
        X509Chain chain;

        public bool Build(ICertificate2 certificate)
        {
            chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            return chain.Build(((CertificateClass)certificate).cert);
        }

        /// <summary>The application policies that every certificate of the chain allows; one without
        /// the extended key usage extension allows all.</summary>
        public OIDs ApplicationPolicies()
        {
            IEnumerable<string> allowed = null;
            foreach (X509ChainElement element in chain.ChainElements)
            {
                var eku = element.Certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().FirstOrDefault();
                if (eku == null)
                    continue;
                var oids = eku.EnhancedKeyUsages.Cast<Oid>().Select(o => o.Value).ToList();
                allowed = allowed == null ? oids : allowed.Intersect(oids).ToList();
            }
            var result = new OIDs();
            if (allowed != null)
                result.AddRange(allowed.Select(v => new OID(v)));
            return result;
        }
    }
}
