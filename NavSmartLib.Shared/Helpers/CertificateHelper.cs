using System.Security.Cryptography.X509Certificates;
using NavSmartLib.Shared.Helpers.Contracts;

namespace NavSmartLib.Shared.Helpers
{
    /// <summary>
    /// Finds the web site's certificate by its thumbprint in the local machine's personal store.
    /// </summary>
    public class CertificateHelper : ICertificateHelper
    {
        /// <summary>The certificate, or null when the store holds none with that thumbprint.</summary>
        public X509Certificate2 GetCertificate(string thumbprint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                var found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint.Replace(" ", string.Empty), false);
                return found.Count > 0 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
