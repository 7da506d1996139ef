// Stand-in for XEnroll (xenroll.dll), the Windows COM certificate enrollment control, which cannot be
// had here. Only the members that ObnoRel.Framework calls: PKCS#10 requests whose key pair waits in a
// request certificate of the REQUEST store, acceptance of the CA's answer into MY with that key, and PFX
// export. The ASN.1 work is handed to BouncyCastle; keys and stores are .NET's (Mono keeps them in files).
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace XENROLLLib
{
    public class CEnroll2Class
    {
        const int CERT_SYSTEM_STORE_LOCAL_MACHINE = 0x20000;
        const int CRYPT_EXPORTABLE = 1;
        const int CRYPT_MACHINE_KEYSET = 0x20;
        const string RequestStoreName = "REQUEST";
        X509Certificate2 lastAccepted;
        /// <summary>The attribute names of Windows' X.500 strings: BouncyCastle's, with S (state) and Description.</summary>
        static readonly System.Collections.Generic.Dictionary<string, DerObjectIdentifier> NameLookup =
            new System.Collections.Generic.Dictionary<string, DerObjectIdentifier>(X509Name.DefaultLookup, StringComparer.OrdinalIgnoreCase)
            {
                ["s"] = X509Name.ST,
                ["description"] = new DerObjectIdentifier("2.5.4.13"),
            };

        public int MyStoreFlags { get; set; }
        public int DeleteRequestCert { get; set; }
        public int ProviderType { get; set; }
        public int KeySpec { get; set; }
        /// <summary>Key length in bits in the upper 16 bits, CRYPT_EXPORTABLE in the lower.</summary>
        public int GenKeyFlags { get; set; }
        public int UseExistingKeySet { get; set; }
        public string ProviderName { get; set; }
        public string ContainerName { get; set; }
        /// <summary>The flags of the key container's provider: CRYPT_MACHINE_KEYSET for the machine's keys.</summary>
        public int ProviderFlags { get; set; }

        StoreLocation Location => (MyStoreFlags & CERT_SYSTEM_STORE_LOCAL_MACHINE) != 0 ? StoreLocation.LocalMachine : StoreLocation.CurrentUser;

        /// <summary>Creates the request for dn asking for the comma-separated key usages; returns it in base64.</summary>
        public string createPKCS10(string dn, string usage)
        {
            // Mono keeps no key unexportable (see MonoKeys), so CRYPT_EXPORTABLE makes no difference here.
            RSACryptoServiceProvider rsa;
            if (UseExistingKeySet != 0)
            {
                var csp = new CspParameters { KeyContainerName = ContainerName, Flags = CspProviderFlags.UseExistingKey };
                if ((ProviderFlags & CRYPT_MACHINE_KEYSET) != 0)
                    csp.Flags |= CspProviderFlags.UseMachineKeyStore;
                rsa = new RSACryptoServiceProvider(csp);
            }
            else
            {
                int bits = GenKeyFlags >> 16;
                do
                    rsa = new RSACryptoServiceProvider(bits == 0 ? 1024 : bits);
                while (!MonoKeys.CanKeep(rsa));
            }
            var keys = DotNetUtilities.GetRsaKeyPair(rsa);
            var subject = new X509Name(false, NameLookup, dn);
            var signer = new Asn1SignatureFactory("SHA256WITHRSA", keys.Private);

            var extensions = new X509ExtensionsGenerator();
            var usages = usage.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(o => new DerObjectIdentifier(o.Trim())).ToList();
            if (usages.Count > 0)
                extensions.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(usages));
            var attributes = new DerSet(new AttributePkcs(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest, new DerSet(extensions.Generate())));
            var request = new Pkcs10CertificationRequest(signer, subject, keys.Public, attributes);

            // The request certificate keeps the key pair until the CA's answer is accepted.
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(subject);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(keys.Public);
            if (usages.Count > 0)
                generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(usages));
            var requestCert = new X509Certificate2(generator.Generate(signer).GetEncoded());
            WithStore(RequestStoreName, store => MonoKeys.AddWithKey(store, requestCert, rsa));

            return ToBase64Lines(request.GetEncoded());
        }

        /// <summary>Installs the CA's certificate (alone or in PKCS#7) in MY with the key of its request.</summary>
        public void acceptPKCS7(string pkcs7)
        {
            var cert = new X509Certificate2(EndEntity(pkcs7).GetEncoded());
            string publicKey = Convert.ToBase64String(cert.GetPublicKey());
            X509Certificate2 request = null;
            WithStore(RequestStoreName, store =>
                request = store.Certificates.Cast<X509Certificate2>().FirstOrDefault(r => Convert.ToBase64String(r.GetPublicKey()) == publicKey && r.HasPrivateKey));
            if (request == null)
                throw new COMException("Cannot find object or property: no pending request for this certificate.", unchecked((int)0x80092004));

            WithStore("MY", store => MonoKeys.AddWithKey(store, cert, (RSA)request.PrivateKey));
            if (DeleteRequestCert != 0)
                WithStore(RequestStoreName, store => store.Remove(request));
            WithStore("MY", store => lastAccepted = store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false)[0]);
        }

        /// <summary>The end-entity certificate of the answer, in base64.</summary>
        public string getCertFromPKCS7(string pkcs7)
        {
            return Convert.ToBase64String(EndEntity(pkcs7).GetEncoded());
        }

        /// <summary>The certificate this enroller last accepted, with its key, as a base64 PFX.</summary>
        public string createPFX(string password)
        {
            return Convert.ToBase64String(Accepted.Export(X509ContentType.Pfx, password));
        }

        public void createFilePFX(string password, string fileName)
        {
            System.IO.File.WriteAllBytes(fileName, Accepted.Export(X509ContentType.Pfx, password));
        }

        X509Certificate2 Accepted => lastAccepted ?? throw new COMException("No certificate has been accepted by this enroller.", unchecked((int)0x8000FFFF));

        void WithStore(string name, Action<X509Store> action)
        {
            var store = new X509Store(name, Location);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                action(store);
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>Of the certificates in the answer, the one that issued none of the others.</summary>
        static X509Certificate EndEntity(string pkcs7)
        {
            var lines = pkcs7.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("-----"));
            var certs = new X509CertificateParser().ReadCertificates(Convert.FromBase64String(string.Concat(lines))).ToList();
            if (certs.Count == 0)
                throw new COMException("The answer holds no certificate.", unchecked((int)0x80092004));
            return certs.FirstOrDefault(c => !certs.Any(o => o != c && o.IssuerDN.Equivalent(c.SubjectDN))) ?? certs[0];
        }

        static string ToBase64Lines(byte[] data)
        {
            string text = Convert.ToBase64String(data);
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i += 64)
                sb.Append(text, i, Math.Min(64, text.Length - i)).Append("\r\n");
            return sb.ToString();
        }
    }
}
