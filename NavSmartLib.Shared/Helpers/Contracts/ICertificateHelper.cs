/*
 * Contract for looking up an X.509 certificate by its thumbprint.
 */
using System.Security.Cryptography.X509Certificates;

namespace NavSmartLib.Shared.Helpers.Contracts
{
    public interface ICertificateHelper
    {
        X509Certificate2 GetCertificate(string thumbprint);
    }
}
