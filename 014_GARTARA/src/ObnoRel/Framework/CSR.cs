using CAPICOM;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using XENROLLLib;

using X509Certificate = System.Security.Cryptography.X509Certificates.X509Certificate;

namespace ObnoRel.Framework
{
  public static class CSR
  {

    // name of the local machine store holding pending certificate requests
    public const string csrStoreName = "REQUEST";

    // Indicates that the key pair and certificates are kept in the local machine stores.
    private const int STORE_LOCAL_MACHINE = 0x00020000; // 131,072

    private const int KEY_EXPORTABLE = 0x00000001;

    private const int AT_KEYEXCHANGE = 1;
    private const int PROVIDER_RSA_CHANNEL = 12;
    private const int CRYPT_MACHINE_KEYSET = 0x00000020;

    /// <summary>
    /// Each call returns a new enroller that targets the local machine stores and deletes the
    /// request certificate once the signed certificate is accepted.
    /// </summary>
    private static CEnroll2Class GetEnroller()
    {
      return new CEnroll2Class
      {
        MyStoreFlags = STORE_LOCAL_MACHINE,
        DeleteRequestCert = 1
      };
    }

    /// <summary>
    /// This returns true if the local machine REQUEST store holds any certificate at all, whichever
    /// method created it.
    /// </summary>
    public static bool ThereArePendingCSRs()
    {
      X509Store store = new X509Store(csrStoreName, StoreLocation.LocalMachine);
      store.Open(OpenFlags.ReadOnly);
      try
      {
        return store.Certificates.Count > 0;
      }
      finally
      {
        store.Close();
      }
    }

    public const string csrStart = "-----BEGIN NEW CERTIFICATE REQUEST-----\r\n";
    public const string csrFinish = "-----END NEW CERTIFICATE REQUEST-----";

    /// <summary>
    /// Generates a PKCS10 request for these options:
    /// certTypes = null or Unspecified means all certificate types; exportablePrivateKey, DN, keySizeKB and addPreAndPost 'as passed in';
    /// Machine Keys are always used
    /// </summary>
    /// <param name="certTypes"></param>
    /// <param name="exportablePrivateKey"></param>
    /// <param name="keySizeKB">Key size in KB: from 1 KB to 16KB</param>
    /// <returns></returns>
    public static string GenerateCSR(CertificateType? certTypes, bool exportablePrivateKey, string DN
      , ushort keySizeKB, bool addPreAndPost, out X509Certificate2 csrX509)
    {
      // The parameter name reported here is "dn", not "DN".
      if (string.IsNullOrEmpty(DN))
      {
        throw new ArgumentException("Must be non-null and non-empty.", "dn");
      }
      string oids = null;
      if (!certTypes.HasValue || certTypes.Value == CertificateType.Unspecified)
      {
        oids = X509CertHelper.GetAllCertTypesString();
      }
      else
      {
        oids = X509CertHelper.GetCertTypesString(certTypes.Value);
      }
      // The range check runs after the type OIDs are resolved, so an invalid size is rejected
      // before any key or request is created.
      if (keySizeKB < 1 || keySizeKB > 16)
      {
        throw new ArgumentException("keySizeKB should have value between 1 and 16", "keySizeKB");
      }

      var _internalEnroller = GetEnroller();

      _internalEnroller.ProviderType = PROVIDER_RSA_CHANNEL;
      _internalEnroller.MyStoreFlags = STORE_LOCAL_MACHINE; // put this new key pair in here, when we bind the request and cert, etc.
      _internalEnroller.KeySpec = AT_KEYEXCHANGE;
      // The key length in bits goes in the upper 16 bits of GenKeyFlags and the flag bits go in
      // the lower 16. For example, 2 KB gives 2048 << 16 = 0x08000000, and the largest allowed
      // value, 16 KB = 16384 bits, still fits in 16 bits.
      _internalEnroller.GenKeyFlags = (keySizeKB * 1024) << 16; // key length
      if (exportablePrivateKey)
      {
        _internalEnroller.GenKeyFlags |= KEY_EXPORTABLE;
      }
      return CreatePKCS10inLocalMachineStore(
            _internalEnroller
            , DN, oids
            , addPreAndPost
            , out csrX509);
    }

    public static string MergeCertificate(string signedCertificate)
    {
      return MergeCertificate(signedCertificate, GetEnroller());
    }

    /// <summary>
    /// Merges through the given enroller, which can then export the certificate with its key.
    /// </summary>
    private static string MergeCertificate(string signedCertificate, CEnroll2Class _internalEnroller)
    {
      // acceptPKCS7 installs the signed certificate against its pending request, and
      // getCertFromPKCS7 returns the certificate itself.
      _internalEnroller.acceptPKCS7(signedCertificate);
      return _internalEnroller.getCertFromPKCS7(signedCertificate);
    }

    // merges the signedCertificate and creates a PKCS12/PFX from a Base-64 encoded stream, returns the PFX as an array of bytes
    public static byte[] MergeCertificateAndCreatePfx(string signedCertificate, string privateKeyPassword)
    {
      var _internalEnroller = GetEnroller();
      string cert = MergeCertificate(signedCertificate, _internalEnroller);
      // The PFX is built while the merged certificate is still in MY. It is removed from MY only
      // after the export.
      string PFX = _internalEnroller.createPFX(privateKeyPassword);

      // The merged certificate is removed from MY so that the key material only leaves through the
      // returned PFX.
      CapiCert.DeleteCertFromStore2("MY", cert);

      return Convert.FromBase64String(PFX);
    }


    /// <summary>
    /// Merges the signedCertificate and creates a PKCS12/PFX
    /// </summary>
    /// <param name="signedCertificate"></param>
    /// <param name="privateKeyPassword"></param>
    /// <param name="newCertPublicPart">public part of the newly merged certificate</param>
    /// <returns></returns>
    public static byte[] MergeCertificateAndCreatePfx(string signedCertificate, string privateKeyPassword
      , out X509Certificate newCertPublicPart)
    {
      var _internalEnroller = GetEnroller();
      string cert = MergeCertificate(signedCertificate, _internalEnroller);
      // The PFX is built before the certificate is deleted from MY below.
      string PFX = _internalEnroller.createPFX(privateKeyPassword);

      using (var merged = CapiCert.CreateFromData(cert))
      {
        CapiCert.DeleteCertFromStore("MY", merged);
      }

      byte[] pfxBytes = Convert.FromBase64String(PFX);

      // The public part is re-created from the merged data because the store copy has already been
      // deleted.
      using (var merged = CapiCert.CreateFromData(cert))
      {
        newCertPublicPart = new X509Certificate(new IntPtr(merged.CapiComCert.CertContext));
      }

      return pfxBytes;
    }


    /// <summary>
    /// Merge specified signed certificate data into a local CAPI cert store and then
    /// create a PFX/PKCS12 file with the cert and its private key. The PFX file is written
    /// to the given path and the merged certificate is then removed from the MY store.
    /// </summary>
    /// <param name="signedCertificateData"></param>
    /// <param name="privateKeyPassword"></param>
    /// <param name="pfxFilePath"></param>
    public static void MergeCertificateAndCreatePfx(string signedCertificateData, string privateKeyPassword, string pfxFilePath)
    {
      var _internalEnroller = GetEnroller();
      string cert = MergeCertificate(signedCertificateData, _internalEnroller);
      // The file is written before the merged certificate is deleted from MY.
      _internalEnroller.createFilePFX(privateKeyPassword, pfxFilePath);
      using (var merged = CapiCert.CreateFromData(cert))
      {
        CapiCert.DeleteCertFromStore("MY", merged);
      }
    }

    public static X509Certificate2 MergeX509(string signedCertificateData)
    {
      string cert = MergeCertificate(signedCertificateData);
      using (var merged = CapiCert.CreateFromData(cert))
      {
        return new X509Certificate2(new IntPtr(merged.CapiComCert.CertContext));
      }
    }

    // merges the signed data back into the store and displays the merged certificate
    public static string MergeAndDisplayCertificate(string signedCertificateData)
    {
      string cert = MergeCertificate(signedCertificateData);
      using (var merged = CapiCert.CreateFromData(cert))
      {
        // The merged certificate is looked up again in MY by its thumbprint so that the store copy
        // is the one displayed. If it is not found, nothing is shown and the merged data is still
        // returned.
        string thumbprint = merged.CapiComCert.ICertificate_get_Thumbprint();

        ICertificate2 found = CapiCert.OpenCertQuick("MY", thumbprint);
        if (found != null)
        {
          found.Display();
        }
      }
      return cert;
    }

    /// <summary>
    /// IssueRenewalCSR looks up the certificate to renew, gets the certificate's
    /// Key Storage Provider (KSP) and container name and then generates a PKCS10
    /// request that reuses the existing key set and the certificate's subject name.
    ///
    /// <para>
    /// The request will be stored in the machine certificate store.
    /// </para>
    /// 
    /// </summary>
    /// <param name="certHash">SHA1 Hash of cert we're trying to renew</param>
    /// <param name="storeName">The store name such as "MY" or "USERDS" or "LDAP://..." etc.,</param>
    /// <returns>PKCS10 renewal request for the certificate we are replacing</returns>
    public static string IssueRenewalCSR(string storeName, string certHash, out X509Certificate2 csrX509)
    {
      var foundCert = CapiCert.FindCertBy(
          CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_SHA1_HASH
          , storeName, certHash);
      if (foundCert == null)
      {
        // Placeholder {1} is the hash and {0} is the store name, which matches the argument order.
        throw new Exception(string.Format("Certificate with hash {1} was not found in store \"{0}\"."
            , storeName, certHash));
      }

      // A renewal request always asks for all certificate types and always adds the PEM header and
      // footer.
      var certTypesOids = X509CertHelper.GetAllCertTypesString();

      // The renewal reuses the existing key of the certificate being renewed, so the provider,
      // container, type and key spec are all copied from its private key instead of generating a
      // new key pair.
      var _internalEnroller = new CEnroll2Class()
      {
        MyStoreFlags = STORE_LOCAL_MACHINE,
        UseExistingKeySet = 1,
        ProviderFlags = CRYPT_MACHINE_KEYSET, // the old key lives in the machine's key set
        ProviderName = foundCert.PrivateKey.ProviderName,
        ContainerName = foundCert.PrivateKey.ContainerName,
        ProviderType = (int)foundCert.PrivateKey.ProviderType,
        KeySpec = (int)foundCert.PrivateKey.KeySpec
      };

      return CreatePKCS10inLocalMachineStore(
            _internalEnroller
            , foundCert.SubjectName
            , certTypesOids
            , true
            , out csrX509);
    }

    private static string CreatePKCS10inLocalMachineStore(CEnroll2Class _internalEnroller
      , string dn, string oids
      , bool addPreAndPost
      , out X509Certificate2 csrX509)
    {
      // The hashes in the request store are taken before createPKCS10 runs. Without this snapshot,
      // the request certificate that the call adds could not be told apart from pending requests
      // that were already there.
      List<string> prevCsrHashes = X509CertHelper.GetAllStoreCertHashes(csrStoreName, StoreLocation.LocalMachine);
      string newReq = _internalEnroller.createPKCS10(dn, oids);
      // This must run after createPKCS10 so that the new request certificate is already in the
      // store when it is compared with the snapshot.
      csrX509 = X509CertHelper.GetFirstNewCert(csrStoreName, StoreLocation.LocalMachine, prevCsrHashes);
      // When addPreAndPost is false, the caller gets the bare Base-64 request with no PEM header
      // or footer.
      if (!addPreAndPost) return newReq;
      return csrStart + newReq + csrFinish;
    }
  }
}
