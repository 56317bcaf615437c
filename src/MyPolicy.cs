using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Agent
{
    /// <summary>
    /// Accepts the server's certificate when it has no problem, or when its only problem is a
    /// name that does not match the address. Any other problem (an untrusted CA among them) is
    /// refused, so the request ends in a TrustFailure.
    /// </summary>
    public class MyPolicy : ICertificatePolicy
    {
        private const int CERT_E_CN_NO_MATCH = unchecked((int)0x800B010F);

        public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0 || certificateProblem == CERT_E_CN_NO_MATCH;
        }
    }
}
