/*
 * Certificate purposes as bit flags with distinct power-of-two values, so 3 combines
 * ServerCertificate and ClientCertificate.
 */
using System;
using System.Runtime.InteropServices;

namespace ObnoRel.Framework
{
    [Serializable]
    [ComVisible(true)]
    [Flags]
    [Guid("6983a261-138a-11da-94be-00e08161165f")]
    public enum CertificateType : int
    {
        Unspecified = 0,
        ServerCertificate = 1,
        ClientCertificate = 2,
        CodeSigningCertificate = 4,
        EmailCertificate = 8,
        AuthenticodeIndividual = 16,
        AuthenticodeCommercial = 32,
    }
}
