using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using XENROLLLib;
using CAPICOM;

namespace ObnoRel.Framework
{
	public static class CSR // Certificate Signing Request.
	{
		// Nme of CSR cert store
		public const string csrStoreName = "REQUEST";

		private const int STORE_LOCAL_MACHINE = 0x00020000;
		private const int KEY_EXPORTABLE = 0x00000001;
		private const int AT_KEYEXCHANGE = 0x00000001;
		private const int PROVIDER_RSA_CHANNEL = 12;
		private const int CRYPT_MACHINE_KEYSET = 0x00000020;

		private static XENROLLLib.CEnroll2Class GetEnroller()
		{
			XENROLLLib.CEnroll2Class returnValue = new XENROLLLib.CEnroll2Class();
			// Requests and issued certificates go to local machine stores, not the current user's.
			returnValue.MyStoreFlags = STORE_LOCAL_MACHINE; // CERT_STORE_LOCATION_LOCALMACHINE
         // Lets XEnroll remove the pending request certificate once a signed response is accepted.
         returnValue.DeleteRequestCert = 1;

			return returnValue;
		}

		/// <summary>
		/// Any failure creating the COM object, typically an unregistered XEnroll, counts as not
		/// installed.
		/// </summary>
		public static bool XEnrollInstalled()
		{
			try
			{
				return GetEnroller() != null;
			}
			catch
			{
				return false;
			}
		}

		public static bool ThereArePendingCSRs()
		{
			var newCerts = new X509Store(csrStoreName, StoreLocation.LocalMachine);
			newCerts.Open(OpenFlags.ReadOnly);
			try
			{
				return newCerts.Certificates.Count > 0;
			}
			finally
			{
				newCerts.Close();
			}
		}

		/// <summary>
		/// Generate a certificate-signing request (CSR).
		/// </summary>
		/// <param name="certTypes">OR-ed certificate types, e.g.
		/// CertificateType.SecureEmail | CertificateType.RemoteAccess.
		/// Pass CertificateType.Unspecified or null to ask for everything.</param>
		/// <param name="exportablePrivateKey">True if you want private key to be exportable
		/// for migration to other servers. We do NOT recommend it (False), because NO authority can verify
		/// that there's no copy going elsewhere, no matter how good your intentions might be.</param>
		/// <param name="DN">Distinguished name (DN) of the certificate subject.</param>
		/// <param name="keySizeKB">Key length in bits=1024 * keySizeKB</param>
		/// <param name="addPreAndPost">Add PEM preamble and tail</param>
		/// <param name="csrX509">Out parameter: X.509 certificate request for inspection or later
		/// matching the signed certificate when it arrives.</param>
		public static string GenerateCSR(CertificateType? certTypes, bool exportablePrivateKey, string DN, 
			ushort keySizeKB, bool addPreAndPost,
			out X509Certificate2 csrX509)
		{
			// The error names "dn" rather than the actual parameter "DN".
			if (string.IsNullOrEmpty(DN)) throw new ArgumentException("Must be non-null and non-empty.",
				"dn");
			string oids;
			if (!certTypes.HasValue || certTypes.Value == CertificateType.Unspecified)
			{
				oids = X509CertHelper.GetAllCertTypesString();
			}
			else
			{
				oids = X509CertHelper.GetCertTypesString(certTypes.Value);
			}

			// Set the key length. The upper 16 bits of the GenKeyFlags
			// field in CEnroll2 are used to store the key length.
			/*
			* GenKeyFlags:
			* CRYPT_CREATE_SALT: 0x4
			* CRYPT_EXPORTABLE:  0x1 (exportable key allowed, e.g. for migration)
			* CRYPT_USER_PROTECTED:  0x2 (password protected)
			*/
			if (keySizeKB < 1 || keySizeKB > 16) 
				throw new ArgumentException("keySizeKB should have value between 1 and 16", "keySizeKB");
			XENROLLLib.CEnroll2Class _internalEnroller = GetEnroller();
			_internalEnroller.ProviderType = PROVIDER_RSA_CHANNEL;
			_internalEnroller.MyStoreFlags = STORE_LOCAL_MACHINE;
			_internalEnroller.KeySpec = AT_KEYEXCHANGE;
			// Key length in bits goes in the upper 16 bits: keySizeKB 2 gives 2048 << 16 =
			// 0x08000000; the 1..16 check keeps 16384 within those bits.
			_internalEnroller.GenKeyFlags = keySizeKB * 1024 << 16;

			if (exportablePrivateKey) // NOT recommended, but we let you do it if you really want to!
				_internalEnroller.GenKeyFlags |= KEY_EXPORTABLE;

			// Create the request
			return CreatePKCS10inLocalMachineStore(_internalEnroller,
				DN, oids, addPreAndPost, out csrX509);
		}

		public static string MergeCertificate(string signedCertificate)
		{
			return MergeCertificate(signedCertificate, GetEnroller());
		}

		/// <summary>
		/// Merges through the given enroller, which can then export the certificate with its key.
		/// </summary>
		private static string MergeCertificate(string signedCertificate, XENROLLLib.CEnroll2Class _internalEnroller)
		{
			// https://msdn.microsoft.com/en-us/library/aa771871(VS.85).aspx

			// Accepting installs the signed certificate into MY and pairs it with the pending
			// request's private key.
			_internalEnroller.acceptPKCS7(signedCertificate);

			// Get the certificate which was returned from
			// the server and signed.
			return _internalEnroller.getCertFromPKCS7(signedCertificate);
		}

		public static byte[] MergeCertificateAndCreatePfx(string signedCertificate,
			string privateKeyPassword)
		{
			XENROLLLib.CEnroll2Class _internalEnroller = GetEnroller();
			string mergedCertificate = MergeCertificate(signedCertificate, _internalEnroller);
			// For info about the expected values for the password and strName:
			//    http://msdn.microsoft.com/en-us/library/aa708670.aspx
			string pfx = _internalEnroller.createPFX(privateKeyPassword);
			// now that we have exported, we can delete locally
			CapiCert.DeleteCertFromStore2("MY", mergedCertificate);
			// The PFX is read before deleting from MY, so the key is captured before the local
			// copy is removed.
			return Convert.FromBase64String(pfx); // returns PFX (a.k.a. PKCS#12) blob
		}

		public static byte[] MergeCertificateAndCreatePfx(string signedCertificate,
			string privateKeyPassword,
			out X509Certificate newCertPublicPart)
		{
			XENROLLLib.CEnroll2Class _internalEnroller = GetEnroller();
			string mergedCertificate = MergeCertificate(signedCertificate, _internalEnroller);
			// For info about the expected values for the password and strName:
			//    http://msdn.microsoft.com/en-us/library/aa708670.aspx
			string pfx = _internalEnroller.createPFX(privateKeyPassword);
			// now that we have exported, we can delete locally
			using (var certCapi = CapiCert.CreateFromData(mergedCertificate))
			{
				CapiCert.DeleteCertFromStore("MY", certCapi);
			}

			// The PFX has already been exported, so removing the store copy does not affect the
			// returned blob.
			byte[] blob = Convert.FromBase64String(pfx);
			using (var certCapi = CapiCert.CreateFromData(mergedCertificate))
			{
				// The certificate is rebuilt from data after the store copy has been removed, so
				// only the public part is returned.
				newCertPublicPart = new X509Certificate(
					new IntPtr(certCapi.CapiComCert.CertContext));
			}
			return blob; // returns PFX (a.k.a. PKCS#12) blob
		}

		public static void MergeCertificateAndCreatePfx(string signedCertificateData,
			string privateKeyPassword, string pfxFilePath)
		{
			XENROLLLib.CEnroll2Class _internalEnroller = GetEnroller();
			string mergedCertificate = MergeCertificate(signedCertificateData, _internalEnroller);
			// For info about the expected values for the password and strName:
			//    http://msdn.microsoft.com/en-us/library/aa708670.aspx
			_internalEnroller.createFilePFX(privateKeyPassword, pfxFilePath);
			// now that we have exported, we can delete locally
			using (var certCapi = CapiCert.CreateFromData(
				mergedCertificate))
			{
				CapiCert.DeleteCertFromStore("MY", certCapi);
			}
		}


		public static X509Certificate2 MergeX509(string signedCertificateData)
		{
			string mergedCertificate = MergeCertificate(signedCertificateData);

			using (var certCapi = CapiCert.CreateFromData(
				mergedCertificate))
			{
				// Through the certificate's data: Mono builds no certificate from a native context handle.
				return CapiCert.CapiComCertToDotNet(certCapi.CapiComCert);
			}
		}

		public static string MergeAndDisplayCertificate(string signedCertificateData)
		{
			string mergedCertificate = MergeCertificate(signedCertificateData);

			using (var certCapi = CapiCert.CreateFromData(
				mergedCertificate))
			{
				string hash = certCapi.CapiComCert.ICertificate_get_Thumbprint();
				var cert = CapiCert.OpenCertQuick("MY", hash);
				if (cert != null)
					cert.Display();
			}
			return mergedCertificate;
		}

		public static string IssueRenewalCSR(string storeName, string certHash,
			out System.Security.Cryptography.X509Certificates.X509Certificate2 csrX509)
		{
			// Looks the old certificate up regardless of validity so expired certificates can
			// still be renewed.
			var oldCert = CapiCert.FindCertBy(
				CAPICOM.CAPICOM_CERTIFICATE_FIND_TYPE.CAPICOM_CERTIFICATE_FIND_SHA1_HASH,
				storeName, certHash, false);
			if (oldCert == null)
				throw new Exception(string.Format(
					"Certificate with hash {1} was not found in store \"{0}\".",
					storeName, certHash));

			// Reuses the old certificate's key container, so the renewal request carries the same
			// key pair.
			XENROLLLib.CEnroll2Class _internalEnroller = new XENROLLLib.CEnroll2Class()
			{
				MyStoreFlags = STORE_LOCAL_MACHINE,
				UseExistingKeySet = 1,
				ProviderFlags = CRYPT_MACHINE_KEYSET, // the old key lives in the machine's key set
				ProviderName=oldCert.PrivateKey.ProviderName,
            ContainerName=oldCert.PrivateKey.ContainerName,
            ProviderType=(int)oldCert.PrivateKey.ProviderType,
				KeySpec=(int)oldCert.PrivateKey.KeySpec
			};

			return CreatePKCS10inLocalMachineStore(
				_internalEnroller, oldCert.SubjectName,
				X509CertHelper.GetAllCertTypesString(), 
            true, // such that we can copy-and-paste into the email
				out csrX509);
		}

		private static string CreatePKCS10inLocalMachineStore(
			XENROLLLib.CEnroll2Class _internalEnroller,
			string dn, string oids, bool addPreAndPost,
			out System.Security.Cryptography.X509Certificates.X509Certificate2 csrX509)
		{
			// Hashes taken before and after createPKCS10 let the new request certificate be picked
			// out as the one that was not there before.
			var oldRequests = X509CertHelper.GetAllStoreCertHashes(
					csrStoreName,
					System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
			string encodedRequest = _internalEnroller.createPKCS10(
				dn,
				oids);

			csrX509 = X509CertHelper.GetFirstNewCert(CSR.csrStoreName,
				StoreLocation.LocalMachine, oldRequests);

			return addPreAndPost ? csrStart + encodedRequest + csrFinish : encodedRequest;
		}

		public const string csrStart = "-----BEGIN NEW CERTIFICATE REQUEST-----\r\n";
		public const string csrFinish = "-----END NEW CERTIFICATE REQUEST-----";
	}
}
