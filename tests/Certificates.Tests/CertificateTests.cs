using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ObnoRel.Framework;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Certificates.Tests
{
    /// <summary>The library's calls against the machine's stores; each test removes what it adds.</summary>
    public class CertificateTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own name. Dispose
        /// removes only that test's certificates.
        /// </summary>
        readonly string cn = "certtest-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// One CA key pair is shared by every test in the class.
        /// </summary>
        static readonly AsymmetricCipherKeyPair caKeys = NewKeys();

        static AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new SecureRandom(), 1024));
            return generator.GenerateKeyPair();
        }

        public void Dispose()
        {
            // Opening LocalMachine stores for writing needs administrator rights.
            foreach (string storeName in new[] { "MY", CSR.csrStoreName })
            {
                var store = new X509Store(storeName, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // validOnly is false because certificates from the test CA do not chain to a
                // trusted root, and a valid-only search would miss them.
                foreach (X509Certificate2 c in store.Certificates.Find(X509FindType.FindBySubjectName, cn, false))
                    store.Remove(c);
                store.Close();
            }
        }

        /// <summary>What a CA does with the request: a certificate for its subject and key, as PEM text.</summary>
        static string SignAsCa(string csrPem, int days)
        {
            // Removes the PEM framing. FromBase64String skips the CRLFs left inside the body.
            string body = csrPem.Replace(CSR.csrStart, "").Replace(CSR.csrFinish, "");
            var request = new Pkcs10CertificationRequest(Convert.FromBase64String(body));
            Assert.True(request.Verify());
            var generator = new X509V3CertificateGenerator();
            // Ticks give each issued certificate its own serial number.
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(new X509Name("CN=Test CA"));
            generator.SetSubjectDN(request.GetCertificationRequestInfo().Subject);
            // The certificate starts a day in the past so that it is already valid.
            // DaysToExpiration returns null before that point.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(days));
            generator.SetPublicKey(request.GetPublicKey());
            var cert = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", caKeys.Private));
            return CapiCert.certPrefix + Convert.ToBase64String(cert.GetEncoded()) + "\r\n" + CapiCert.certSuffix;
        }

        string CreateSignedCertInMy(bool exportable, out X509Certificate2 merged)
        {
            X509Certificate2 request;
            // A key size of 1 means 1024 bits, as the next test checks.
            string csr = CSR.GenerateCSR(CertificateType.ServerCertificate, exportable, "CN=" + cn + ", O=Tests", 1, true, out request);
            merged = CSR.MergeX509(SignAsCa(csr, 30));
            return merged.Thumbprint;
        }

        [Fact]
        public void GenerateCsr_LeavesRequestWithKeyInRequestStore_AndReturnsPem()
        {
            Assert.True(CSR.XEnrollInstalled());
            X509Certificate2 request;
            string csr = CSR.GenerateCSR(null, false, "CN=" + cn + ", O=Tests", 1, true, out request);

            Assert.StartsWith("-----BEGIN NEW CERTIFICATE REQUEST-----\r\n", csr);
            Assert.EndsWith("\r\n-----END NEW CERTIFICATE REQUEST-----", csr);
            Assert.Equal(cn, X509CertHelper.GetCNValue(request.Subject));
            // The request is still pending because it has not been merged yet.
            Assert.True(CSR.ThereArePendingCSRs());
            X509Certificate2 stored = X509CertHelper.FindCert(CSR.csrStoreName, request.Thumbprint);
            Assert.True(stored.HasPrivateKey);

            var info = new Pkcs10CertificationRequest(Convert.FromBase64String(csr.Replace(CSR.csrStart, "").Replace(CSR.csrFinish, "")));
            Assert.Equal(1024, ((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)info.GetPublicKey()).Modulus.BitLength);
        }

        [Fact]
        public void GenerateCsr_RefusesKeySizeOutsideOneTo16Kb()
        {
            X509Certificate2 request;
            // 17 is just over the 16 KB limit. The empty subject is refused as well.
            Assert.Throws<ArgumentException>(() => CSR.GenerateCSR(null, false, "CN=" + cn, 17, true, out request));
            Assert.Throws<ArgumentException>(() => CSR.GenerateCSR(null, false, "", 1, true, out request));
        }

        [Fact]
        public void MergeX509_PutsCaSignedCertIntoMyWithItsKey_AndRemovesRequest()
        {
            X509Certificate2 merged;
            string hash = CreateSignedCertInMy(true, out merged);

            Assert.Equal("CN=Test CA", merged.Issuer);
            X509Certificate2 inMy = X509CertHelper.FindCert("MY", hash);
            Assert.NotNull(inMy);
            Assert.True(inMy.HasPrivateKey);
            // Comparing the public halves shows that the stored private key belongs to this
            // certificate.
            Assert.Equal(inMy.PublicKey.Key.ToXmlString(false), inMy.PrivateKey.ToXmlString(false));
            Assert.Empty(X509CertHelper.FindCertificates(CSR.csrStoreName, StoreLocation.LocalMachine, X509FindType.FindBySubjectName, cn));
            Assert.True(X509CertHelper.IsKeyExportable("MY", StoreLocation.LocalMachine, hash));
            // NotAfter is now plus 30 days and whole days are counted from today, so either 29 or
            // 30 can come back.
            Assert.InRange(X509CertHelper.DaysToExpiration(inMy).Value, 29, 30);
        }

        [Fact]
        public void MergeX509_RefusesCertificateWithoutPendingRequest()
        {
            var generator = new X509V3CertificateGenerator();
            // This certificate's key matches no pending request, so the merge has nothing to pair
            // it with.
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(new X509Name("CN=Test CA"));
            generator.SetSubjectDN(new X509Name("CN=" + cn));
            generator.SetNotBefore(DateTime.UtcNow);
            generator.SetNotAfter(DateTime.UtcNow.AddDays(1));
            generator.SetPublicKey(NewKeys().Public);
            string pem = Convert.ToBase64String(generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", caKeys.Private)).GetEncoded());
            Assert.Throws<COMException>(() => CSR.MergeX509(pem));
        }

        [Fact]
        public void ExportedPfx_ImportsIntoLocalMachineStore_WithAndWithoutPassword()
        {
            X509Certificate2 merged;
            string hash = CreateSignedCertInMy(true, out merged);
            // GetTempFileName creates empty files, and the exports write into them.
            string withPassword = Path.GetTempFileName(), noPassword = Path.GetTempFileName();
            try
            {
                X509CertHelper.ExportCertToFile("MY", StoreLocation.LocalMachine, hash, withPassword, X509ContentType.Pfx, "secret");
                X509CertHelper.ExportCertToFile("MY", StoreLocation.LocalMachine, hash, noPassword, X509ContentType.Pfx, "");
                X509CertHelper.DeleteCertificate("MY", StoreLocation.LocalMachine, hash);
                Assert.Null(X509CertHelper.FindCert("MY", hash));

                // A wrong password fails with this HRESULT and leaves nothing in MY.
                var wrong = Assert.Throws<COMException>(() => CapiCert.ImportPfxIntoLocalMachineStore(withPassword, "wrong", true));
                Assert.Equal(unchecked((int)0x80070056), wrong.ErrorCode);
                Assert.Null(X509CertHelper.FindCert("MY", hash));

                X509Certificate2 imported = CapiCert.ImportPfxIntoLocalMachineStore(withPassword, "secret", true);
                Assert.Equal(hash, imported.Thumbprint);
                Assert.True(X509CertHelper.FindCert("MY", hash).HasPrivateKey);

                X509CertHelper.DeleteCertificate("MY", StoreLocation.LocalMachine, hash);
                Assert.Equal(hash, CapiCert.ImportPfxIntoLocalMachineStore(noPassword, null, false).Thumbprint);
            }
            finally
            {
                File.Delete(withPassword);
                File.Delete(noPassword);
            }
        }

        [Fact]
        public void MergeIntoPfx_ExportsTheSignedCertWithItsKey_AndRemovesItFromMy()
        {
            X509Certificate2 request;
            string signed = SignAsCa(CSR.GenerateCSR(null, true, "CN=" + cn, 1, true, out request), 30);
            var fromBytes = new X509Certificate2(CSR.MergeCertificateAndCreatePfx(signed, "secret"), "secret");
            Assert.True(fromBytes.HasPrivateKey);
            Assert.Equal(request.GetPublicKeyString(), fromBytes.GetPublicKeyString());
            Assert.Null(X509CertHelper.FindCert("MY", fromBytes.Thumbprint));

            string pfx = Path.GetTempFileName();
            try
            {
                // A new request is needed, because the first merge used up the one before.
                signed = SignAsCa(CSR.GenerateCSR(null, true, "CN=" + cn, 1, true, out request), 30);
                CSR.MergeCertificateAndCreatePfx(signed, "secret", pfx);
                var fromFile = new X509Certificate2(pfx, "secret");
                Assert.True(fromFile.HasPrivateKey);
                Assert.Equal(request.GetPublicKeyString(), fromFile.GetPublicKeyString());
                Assert.Null(X509CertHelper.FindCert("MY", fromFile.Thumbprint));
            }
            finally
            {
                File.Delete(pfx);
            }
        }

        [Fact]
        public void FindCertByHash_LeavesStoreOpenOnlyWhenFound()
        {
            X509Certificate2 merged, found;
            string hash = CreateSignedCertInMy(false, out merged);
            // The hash is passed in lower case to show that the lookup ignores case. When a
            // certificate is found, the store comes back open and the caller closes it.
            X509Store store = X509CertHelper.FindCertByHash("MY", StoreLocation.LocalMachine, out found, hash.ToLowerInvariant());
            Assert.NotNull(store);
            Assert.Equal(hash, found.Thumbprint);
            store.Close();
            // When nothing matches, both the store and the out certificate are null.
            Assert.Null(X509CertHelper.FindCertByHash("MY", StoreLocation.LocalMachine, out found, new string('0', 40)));
            Assert.Null(found);
            Assert.False(X509CertHelper.IsKeyExportable("MY", StoreLocation.LocalMachine, new string('0', 40)));
        }

        [Fact]
        public void SubjectParts_AreReadByExactName()
        {
            Assert.Equal("web.example", X509CertHelper.GetCNValue("CN=web.example, O=Org, C=US"));
            Assert.Equal("Org", X509CertHelper.GetSubjectPartValue("CN=web.example, O=Org", "O"));
            // X509CertHelper matches part names exactly, so "cn" is not taken as CN. CapiCert
            // ignores case and returns the whole text when there is no CN.
            Assert.Null(X509CertHelper.GetSubjectPartValue("cn=web.example", "CN"));
            Assert.Null(X509CertHelper.GetCNValue("O=Org"));
            Assert.Equal("Web", CapiCert.GetCNValue("cn=Web, O=Org"));
            Assert.Equal("O=Org", CapiCert.GetCNValue("O=Org"));
        }

        [Fact]
        public void DaysToExpiration_CountsWholeDaysFromToday_AndNullBeforeValidity()
        {
            var keys = NewKeys();
            Func<DateTime, DateTime, X509Certificate2> make = (from, to) =>
            {
                var generator = new X509V3CertificateGenerator();
                generator.SetSerialNumber(BigInteger.One);
                generator.SetIssuerDN(new X509Name("CN=x"));
                generator.SetSubjectDN(new X509Name("CN=x"));
                generator.SetNotBefore(from);
                generator.SetNotAfter(to);
                generator.SetPublicKey(keys.Public);
                return new X509Certificate2(generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private)).GetEncoded());
            };
            // Days are counted from midnight today, expressed in UTC.
            DateTime today = DateTime.Today.ToUniversalTime();
            // Example: expiry in 10 days and 20 hours gives 10, because the part day is dropped.
            Assert.Equal(10, X509CertHelper.DaysToExpiration(make(today.AddDays(-1), today.AddDays(10).AddHours(20))));
            Assert.Equal(-2, X509CertHelper.DaysToExpiration(make(today.AddDays(-9), today.AddDays(-2))));
            Assert.Null(X509CertHelper.DaysToExpiration(make(DateTime.UtcNow.AddDays(1), DateTime.UtcNow.AddDays(5))));

            X509Certificate2 cert = make(today, today.AddDays(1));
            // SHA-1 over the raw key bytes, written as upper-case hex: 20 bytes make 40
            // characters.
            string expected = string.Concat(SHA1.Create().ComputeHash(cert.PublicKey.EncodedKeyValue.RawData).Select(b => b.ToString("X2")));
            Assert.Equal(expected, X509CertHelper.GetCertPublicKeyHash(cert));
            Assert.Equal(40, expected.Length);
        }

        [Fact]
        public void CertFromBase64Text_AcceptsPemWithOrWithoutHeaderAndFooter()
        {
            var keys = NewKeys();
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(new X509Name("CN=pem"));
            generator.SetSubjectDN(new X509Name("CN=pem"));
            generator.SetNotBefore(DateTime.UtcNow);
            generator.SetNotAfter(DateTime.UtcNow.AddDays(1));
            generator.SetPublicKey(keys.Public);
            string body = Convert.ToBase64String(generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private)).GetEncoded());

            // The header and footer are optional. A prefix with no footer also parses.
            Assert.Equal("CN=pem", CapiCert.CertFromBase64Text(CapiCert.certPrefix + body + CapiCert.certSuffix).Subject);
            Assert.Equal("CN=pem", CapiCert.CertFromBase64Text(body).Subject);
            Assert.Equal("CN=pem", CapiCert.CertFromBase64Text(CapiCert.certPrefix + body).Subject);
            string file = Path.GetTempFileName();
            File.WriteAllText(file, CapiCert.certPrefix + body + "\r\n" + CapiCert.certSuffix + "\r\n");
            Assert.Equal("CN=pem", CapiCert.LoadCertFromFile(file).Subject);
            File.Delete(file);
            // A header line ending in a bare LF is not recognised, so the text is no base64.
            Assert.Throws<FormatException>(() => CapiCert.CertFromBase64Text("-----BEGIN CERTIFICATE-----\n" + body));
        }
    }
}
