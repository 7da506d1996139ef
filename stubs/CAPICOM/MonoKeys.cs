// Part of the CAPICOM and XEnroll stand-ins (linked into both): how Mono keeps the private key of a
// certificate in a store. Mono's X509Store keeps no key that is added with a certificate; it looks a store
// certificate's key up in the key container named by the hex hash of the certificate's to-be-signed part,
// hashed as its signature is. Mono keeps every such key exportable.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

static class MonoKeys
{
    public static string KeyContainerName(X509Certificate2 cert)
    {
        byte[] der = cert.RawData;
        int tbsStart = HeaderLength(der, 0);
        int tbsLength = HeaderLength(der, tbsStart) + ContentLength(der, tbsStart);
        string hashName;
        switch (cert.SignatureAlgorithm.Value)
        {
            case "1.2.840.113549.1.1.4": hashName = "MD5"; break;
            case "1.2.840.113549.1.1.11": hashName = "SHA256"; break;
            case "1.2.840.113549.1.1.12": hashName = "SHA384"; break;
            case "1.2.840.113549.1.1.13": hashName = "SHA512"; break;
            default: hashName = "SHA1"; break;
        }
        using (HashAlgorithm hash = HashAlgorithm.Create(hashName))
            return string.Concat(hash.ComputeHash(der, tbsStart, tbsLength).Select(b => b.ToString("X2")));
    }

    /// <summary>
    /// Whether a store can give the key back with its certificate: Mono hands a store certificate's key to
    /// BoringSSL with its private numbers padded to their full length, and BoringSSL refuses a number that
    /// begins with a zero byte, so such a certificate shows no private key.
    /// </summary>
    public static bool CanKeep(RSA key)
    {
        RSAParameters p = key.ExportParameters(true);
        return new[] { p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }.All(n => n[0] != 0);
    }

    /// <summary>Adds the certificate to the open store and keeps key as its private key.</summary>
    public static void AddWithKey(X509Store store, X509Certificate2 cert, RSA key)
    {
        var csp = new CspParameters { KeyContainerName = KeyContainerName(cert) };
        if (store.Location == StoreLocation.LocalMachine)
            csp.Flags = CspProviderFlags.UseMachineKeyStore;
        using (var kept = new RSACryptoServiceProvider(csp))
        {
            // Mono saves the key when persisting is switched on, so the key goes in first.
            kept.ImportParameters(key.ExportParameters(true));
            kept.PersistKeyInCsp = true;
        }
        store.Add(new X509Certificate2(cert.RawData));
    }

    static int HeaderLength(byte[] der, int at)
    {
        return der[at + 1] < 0x80 ? 2 : 2 + (der[at + 1] & 0x7F);
    }

    static int ContentLength(byte[] der, int at)
    {
        if (der[at + 1] < 0x80)
            return der[at + 1];
        int length = 0;
        for (int i = 0; i < (der[at + 1] & 0x7F); i++)
            length = (length << 8) | der[at + 2 + i];
        return length;
    }
}
