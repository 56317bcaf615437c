using System;

namespace Agent
{
    public enum CertKind
    {
        NoCert,
        NormalCert,
        SharedSecret,
        SpecialCert,
        ServerPublicKey,
        IntelPublicKey,
        AutoProvisionPackage,
        CAPackage
    }

    /// <summary>
    /// What the last exchange with the server downloaded.
    /// </summary>
    public class BootCert
    {
        public CertKind CertKind = CertKind.NoCert;
        public DateTime ExpirationDate;
        public int BootCount;
        public byte[] Cert;
    }
}
