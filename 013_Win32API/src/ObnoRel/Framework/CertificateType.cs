/*
 * Flag values naming certificate purposes; each nonzero member is a distinct bit, so members
 * combine with bitwise OR, and zero means none.
 */
using System;
using System.Runtime.InteropServices;

namespace ObnoRel.Framework
{
    [Serializable]
    [ComVisible(true)]
    [Guid("6983a261-138a-11da-94be-00e08161165f")]
    [Flags]
    public enum CertificateType
    {
        Unspecified = 0,
        ServerCertificate = 1,
        ClientCertificate = 2,
        CodeSigningCertificate = 4,
        EmailCertificate = 8,
        AuthenticodeIndividual = 16,
        AuthenticodeCommercial = 32
    }
}
