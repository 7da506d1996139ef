/*
 * Wraps a CAPICOM certificate object and provides static helpers that find, convert, import,
 * export and delete certificates in local machine stores. Conversions go through encoded data: a
 * .NET certificate's raw bytes are Base64-imported into a new CAPICOM object, and a CAPICOM
 * certificate is Base64-exported and decoded into a new X509Certificate2. Helpers that open a
 * store for their own use close its handle in a finally block. An instance owns its native context
 * and frees it in IDisposable.Dispose, so callers such as CSR.cs wrap instances in using blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using CAPICOM;

namespace ObnoRel.Framework
{
	public class CapiCert : IDisposable
	{
		public const string certPrefix = "-----BEGIN CERTIFICATE-----\r\n";
		public const string certSuffix = "-----END CERTIFICATE-----";

		/// <summary>
		/// The wrapped CAPICOM certificate. Dispose sets it to null.
		/// </summary>
		CertificateClass capiCert = null;

		/// <summary>
		/// The DER bytes are re-encoded as Base64 because CAPICOM's Import accepts that form. The
		/// result is a separate CAPICOM certificate object.
		/// </summary>
		public CapiCert(System.Security.Cryptography.X509Certificates.X509Certificate cert)
		{
			byte[] bytes = cert.GetRawCertData();
			string encoded = Convert.ToBase64String(bytes);
			capiCert = new CertificateClass();
			capiCert.Import(encoded);
		}

		public CapiCert(CAPICOM.CertificateClass cert)
		{
			capiCert = cert;
		}

		/// <summary>
		/// Null maps to null in both directions, so lookups that find nothing can be converted
		/// without a check.
		/// </summary>
		public static implicit operator CertificateClass(CapiCert cert)
		{
			if (cert == null) return null;
			return cert.capiCert;
		}

		public static implicit operator CapiCert(CertificateClass capiCert)
		{
			if (capiCert == null) return null;
			return new CapiCert(capiCert);
		}

		public static System.Security.Cryptography.X509Certificates.X509Certificate2 CapiComCertToDotNet(ICertificate2 capiCert)
		{
			if (capiCert == null) return null;
			string encoded = capiCert.Export(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);
			return new System.Security.Cryptography.X509Certificates.X509Certificate2(Convert.FromBase64String(encoded));
		}

		public static implicit operator System.Security.Cryptography.X509Certificates.X509Certificate(CapiCert cert)
		{
			if (cert == null) return null;
			return CapiComCertToDotNet(cert.capiCert);
		}

		public CertificateClass CapiComCert
		{
			get { return capiCert; }
		}

		/// <summary>
		/// This is an explicit implementation, so it runs only through IDisposable, as in a using
		/// block. Nulling the field makes a second call do nothing.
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
		/// The store is opened with the highest access allowed, so one object serves both lookups
		/// and removals. The caller must close it with CloseHandle.
		/// </summary>
		public static CAPICOM.StoreClass CapiOpenLocalMachineStore(string
			storeName)
		{
			CAPICOM.StoreClass _store = new CAPICOM.StoreClass();
			_store.Open(CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE,
				storeName, CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED);
			return _store;
		}

		/// <summary>
		/// Thumbprints are compared in upper case, so the hash may be given in either case. CAPICOM
		/// collections are indexed from 1, so the loop runs from Count down to 1. The store handle
		/// is closed on every path, including the early return.
		/// </summary>
		public static ICertificate2 OpenCertQuick(string storeName,
			string certHash)
		{
			certHash = certHash.ToUpper();
			var _store = CapiOpenLocalMachineStore(storeName);
			try
			{
				ICertificate2 cert = null;
				for (int x = _store.IStore_get_Certificates().Count; x > 0; x--)
				{
					cert = (ICertificate2)_store.IStore_get_Certificates()[
						x];
					string thumbprint = cert.Thumbprint.ToUpper();
					if (thumbprint == certHash)
					{
						return cert;
					}
				}
				return null;
			}
			finally
			{
				_store.CloseHandle(_store.StoreHandle);
			}
		}

		public static CapiCert FindCertBySubjectName(string storeName, string subj)
		{
			var capiCert = FindCertBySubjectNameInternal(storeName, subj);
			return ToCapiCert(capiCert);
		}

		public static System.Security.Cryptography.X509Certificates.X509Certificate FindX509CertBySubjectName(string storeName, string subj)
		{
			var capiCert = FindCertBySubjectNameInternal(storeName, subj);
			if (capiCert == null) return null;
			CapiCert cert = ToCapiCert(capiCert);
			if (cert == null) return null;
			return cert;
		}

		/// <summary>
		/// Uses the default bFindValidOnesOnly of true, so certificates that are not valid are not
		/// found.
		/// </summary>
		static ICertificate2 FindCertBySubjectNameInternal(string storeName, string subj)
		{
			return FindCertBy(CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_SUBJECT_NAME,
				storeName, subj);
		}

		/// <summary>
		/// A lookup with no match returns null, exactly one match returns that certificate, and two
		/// or more matches throw. IssueRenewalCSR in CSR.cs passes false for bFindValidOnesOnly, so
		/// its lookup also counts certificates that are not valid.
		/// </summary>
		public static ICertificate2 FindCertBy(CAPICOM_CERTIFICATE_FIND_TYPE searchBy,
			string storeName, string searchFor, bool bFindValidOnesOnly = true)
		{
			var _store = CapiOpenLocalMachineStore(storeName);
			try
			{
				ICertificates2 certs = (ICertificates2)_store.Certificates;
				certs = certs.Find(searchBy, searchFor, bFindValidOnesOnly);

				if (certs.Count==0) return null;

				if (certs.Count > 1) // It could be but unlikely, as we search by thumbprint or subject.
					throw new Exception(string.Format(
						"Ambiguity: found multiple certificates with \"{0}\" in store \"{1}\".",
						searchFor, storeName));

				foreach (ICertificate2 cert in certs)
				{
					return cert;
				}
				return null;
			}
			finally
			{
				_store.CloseHandle(_store.StoreHandle);
			}
		}

		/// <summary>
		/// A CertificateClass is wrapped as it is. Any other ICertificate2 is exported to Base64
		/// and imported into a new CertificateClass, so the wrapper always holds the concrete
		/// class.
		/// </summary>
		static CapiCert ToCapiCert(ICertificate2 cert)
		{
			if (cert == null) return null;
			if (cert is CertificateClass) return (CapiCert)(cert as CertificateClass);
			var certClass = new CertificateClass();
			string pem = cert.Export(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);
			certClass.Import(pem);
			return (CapiCert)certClass;
		}

		public static CapiCert OpenFromStore(string storeName,
			string certHash)
		{
			var capiCert = OpenCertQuick(storeName, certHash);
			return ToCapiCert(capiCert);
		}

		/// <summary>
		/// The implicit conversion runs on the return expression, before the using block disposes
		/// the wrapper. The returned certificate is therefore a decoded copy. A hash with no match
		/// returns null.
		/// </summary>
		public static System.Security.Cryptography.X509Certificates.X509Certificate OpenX509FromStore(string storeName,
			string certHash)
		{
			using (var cert = OpenFromStore(storeName, certHash))
			{
				return cert;
			}
		}

		/// <summary>
		/// Finds "CN=" without regard to case and returns the text up to the next comma. For
		/// example, "O=Org, CN=host, OU=Unit" gives "host", and "CN=host" gives "host". A subject
		/// without "CN=" comes back unchanged.
		/// </summary>
		public static string GetCNValue(string subj)
		{
			int start = subj.ToUpper().IndexOf("CN=");
			if (start < 0) return subj;
			start += 3;
			int end = subj.IndexOf(',', start);
			if (end < 0) return subj.Substring(start);
			else return subj.Substring(start, end - start);
		}

		public static bool StoreHasPrivateKeyCert(string storeName,
			CertificateType purpose, bool checkValidOnly)
		{
			return GetStoreCertificates(storeName, purpose, checkValidOnly).Count > 0;
		}

		/// <summary>
		/// Returns .NET copies of the store's certificates that have a private key. The set is
		/// narrowed to the purpose when CertTypeToString returns a non-empty string; checkValidOnly
		/// applies only to that filter. The loop counts down from Count because CAPICOM indexes
		/// from 1, so the results are in reverse store order.
		/// </summary>
		public static X509CertificateCollection GetStoreCertificates(
			string storeName, CertificateType purpose, bool checkValidOnly)
		{
			var certs = new X509CertificateCollection();
			var _store = CapiOpenLocalMachineStore(storeName);
			try
			{
				ICertificates2 store = (ICertificates2)_store.Certificates;
				if (store.Count == 0) return certs;

				var purposeStr = X509CertHelper.CertTypeToString(purpose);
				if (purposeStr != null && purposeStr.Length > 0)
				{
					store = store.Find(CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_APPLICATION_POLICY,
						purposeStr, checkValidOnly);
				}
				if (store.Count == 0) return certs;

				int x;
				for (x = store.Count; x > 0; x--)
				{
					ICertificate2 cert = (ICertificate2)store[x];
					if (!cert.HasPrivateKey()) continue;

					certs.Add(CapiComCertToDotNet(cert));
				} // next x

				System.Diagnostics.Debug.WriteLine("***************** Store Certs *******************");
				foreach (X509Certificate c in certs)
				{
					var cert509 = (X509Certificate2)c;
					System.Diagnostics.Debug.WriteLine(string.Format(
						"{0} *[by]* {1}",
						GetCNValue(cert509.Subject),
						GetCNValue(cert509.IssuerName.Name)));
				}
				System.Diagnostics.Debug.WriteLine("***************** End of Certs *******************");

				return certs;
			}
			finally
			{
				_store.CloseHandle(_store.StoreHandle);
			}
		}

		/// <summary>
		/// Builds a chain, so the policies returned are the ones that hold across the chain.
		/// </summary>
		public static OIDs GetEffectiveApplicationPolicies(ICertificate2 cert)
		{
			var chain = new ChainClass();
			chain.Build(cert);
			return chain.ApplicationPolicies();
		}

		/// <summary>
		/// Returns true if any effective policy's Name equals the requested OID, or if its Value
		/// equals the fixed OID string. A null collection gives false.
		/// </summary>
		public static bool HasEffectivePurpose(ICertificate2 cert,
				CAPICOM_OID oid)
		{
			var oids = GetEffectiveApplicationPolicies(cert);
			if (oids == null) return false;
			foreach (IOID appOid in oids)
			{
				if (appOid.Name == oid || appOid.Value == "1.3.6.1.4.1.311.10.12.1") return true;
			}
			return false;
		}

		public static bool HasEffectiveClientPurpose(ICertificate2 cert)
		{
			return HasEffectivePurpose(cert, CAPICOM.CAPICOM_OID.CAPICOM_OID_CLIENT_AUTH_EKU);
		}

		public static bool HasEffectiveServerPurpose(ICertificate2 cert)
		{
			return HasEffectivePurpose(cert, CAPICOM.CAPICOM_OID.CAPICOM_OID_SERVER_AUTH_EKU);
		}

		/// <summary>
		/// Accepts Base64 text with or without PEM markers. With both markers and a trimmed length
		/// of n, start is 29 (the prefix plus its CRLF) and length is n − 25 − 29, which leaves
		/// only the body. Convert.FromBase64String ignores the line breaks inside that body.
		/// </summary>
		public static X509Certificate2 CertFromBase64Text(string certText)
		{
			certText = certText.TrimEnd(); // a file's last line ends in a line break
			int start = 0;
			int length = -1;
			if (certText.StartsWith(certPrefix))
				start = certPrefix.Length;
			if (certText.EndsWith(certSuffix))
				length = certText.Length - certSuffix.Length - start;
			else
				length = certText.Length - start;
			// When neither marker is present, length equals the text's length and the text is decoded
			// unchanged.
			if (length != certText.Length)
				certText = certText.Substring(start, length);
			return new X509Certificate2(Convert.FromBase64String(certText));
		}

		/// <summary>
		/// The file must contain Base64 text, with or without PEM markers.
		/// </summary>
		public static X509Certificate2 LoadCertFromFile(string certFilePath)
		{
			string certText;
			using (var s=new StreamReader(certFilePath))
			{
				certText=s.ReadToEnd();
			}
         return CertFromBase64Text(certText);
		}

		public static void ImportCertIntoStore(string certData, string storeName)
		{
			var _store = new StoreClass();
			_store.Open(CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE,
				storeName, CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_WRITE);
			try
			{
				_store.Import(certData);
			}
			finally
			{
				_store.CloseHandle(_store.StoreHandle);
			}
		}

		public static void ImportCertFileIntoStore(string certFilePath, string storeName)
		{
			string certText;
			using (var s = new StreamReader(certFilePath))
			{
				certText = s.ReadToEnd();
			}
			ImportCertIntoStore(certText, storeName);
		}

		/// <summary>
		/// Default storage flags place the key in the local machine key location without marking it
		/// exportable.
		/// </summary>
		public static CertificateClass OpenCertFromPfx(string certFilePath,
			string password)
		{
			var keyStorageFlag = CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_DEFAULT;
			var newCert = new CertificateClass();
			newCert.Load(certFilePath, password, keyStorageFlag,
				CAPICOM_KEY_LOCATION.CAPICOM_LOCAL_MACHINE_KEY);
			return newCert;
		}

		public static System.Security.Cryptography.X509Certificates.X509Certificate2 OpenX509CertFromPfx(string certFilePath,
			string password)
		{
			CertificateClass cert = OpenCertFromPfx(certFilePath, password);
			return CapiComCertToDotNet(cert);
		}

		/// <summary>
		/// If the PFX has no private key, returns a .NET copy and leaves the store untouched. If
		/// the store already holds the thumbprint, returns that certificate, so a repeated import
		/// does not reload the file. Otherwise, loads the PFX with the requested exportability and
		/// looks the certificate up again by thumbprint.
		/// </summary>
		public static System.Security.Cryptography.X509Certificates.X509Certificate2 ImportPfxIntoLocalMachineStore(string certFilePath,
			string password, bool makePrivateKeyExportable, string storeName = "MY")
		{
			System.Security.Cryptography.X509Certificates.X509Certificate2 x509;

			var capiCert = OpenCertFromPfx(certFilePath, password);

			if (!capiCert.HasPrivateKey()) return CapiComCertToDotNet(capiCert);

			string thumbprint = capiCert.Thumbprint;
			var x509Store = X509CertHelper.FindCertByHash(storeName,
				StoreLocation.LocalMachine, out x509, thumbprint);
			try
			{
				if (x509 != null) return x509;
			}
			finally
			{
				if (x509Store != null) x509Store.Close();
			}

			StoreClass _store = CapiOpenLocalMachineStore(storeName);
			CAPICOM_KEY_STORAGE_FLAG storageFlag = makePrivateKeyExportable ?
				CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_EXPORTABLE :
				CAPICOM_KEY_STORAGE_FLAG.CAPICOM_KEY_STORAGE_DEFAULT;
			try
			{
				_store.Load(certFilePath, password, storageFlag);
			}
			finally
			{
				_store.CloseHandle(_store.StoreHandle);
			}

			try
			{
				x509Store = X509CertHelper.FindCertByHash(storeName,
					StoreLocation.LocalMachine, out x509, thumbprint);
			}
			finally
			{
				if (x509Store != null) x509Store.Close();
			}
			return x509;
		}

		/// <summary>
		/// The caller owns the returned wrapper and must dispose it to free the native context.
		/// </summary>
		internal static CapiCert CreateFromData(string certData)
		{
			var newCert = new CertificateClass();
			newCert.Import(certData);
			return (CapiCert)newCert;
		}

		/// <summary>
		/// Saves only the end-entity certificate, without its chain. The wrapper is returned so the
		/// caller can delete the certificate and then dispose it.
		/// </summary>
		public static CapiCert ExportToPfx(string certData, string filename,
			string password)
		{
			CapiCert newCert = CreateFromData(certData);
			newCert.CapiComCert.Save(filename, password,
				CAPICOM_CERTIFICATE_SAVE_AS_TYPE.CAPICOM_CERTIFICATE_SAVE_AS_PFX,
				CAPICOM_CERTIFICATE_INCLUDE_OPTION.CAPICOM_CERTIFICATE_INCLUDE_END_ENTITY_ONLY);
			return newCert;
		}

		public static void DeleteCertFromStore(string storeName,
			CertificateClass capiCert)
		{
			StoreClass _store = new StoreClass();
			_store.Open(CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE,
				storeName, CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED);
			try
			{
				_store.Remove(capiCert);
			}
			finally
			{
				_store.CloseHandle(_store.StoreHandle);
			}
		}

		public static void DeleteCertFromStore2(string storeName, string signedCert)
		{
			using (var newCert = CreateFromData(signedCert))
			{
				// then delete it
				DeleteCertFromStore(storeName, newCert);
			}
		}

		/// <summary>
		/// Deletion from MY happens only after the PFX save returns, so a failed save leaves the
		/// store unchanged.
		/// </summary>
		public static void MoveCertToPfxFile(string certData,
			string filename, string password)
		{
			using (var newCert = ExportToPfx(certData, filename, password))
			{
				// then delete it
				DeleteCertFromStore("MY", newCert);
			}
		}

	}
}
