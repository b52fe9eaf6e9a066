using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NavSmartLib.Shared.Helpers.Contracts;

namespace NavSmartLib.Shared.Helpers
{
    /// <summary>Finds the HTTPS certificate the settings name by thumbprint in the personal store.</summary>
    public class CertificateHelper : ICertificateHelper
    {
        /// <summary>The machine's store first, then the user's; null when neither holds it.</summary>
        public X509Certificate2 GetCertificate(string thumbprint)
        {
            if (string.IsNullOrWhiteSpace(thumbprint)) return null;

            foreach (var location in new[] { StoreLocation.LocalMachine, StoreLocation.CurrentUser })
            {
                try
                {
                    using (var store = new X509Store(StoreName.My, location))
                    {
                        store.Open(OpenFlags.ReadOnly);
                        var found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint.Replace(" ", string.Empty), false);
                        if (found.Count > 0) return found[0];
                    }
                }
                catch (CryptographicException)
                {
                    // A store this system does not offer (the machine's personal store off Windows).
                }
            }

            return null;
        }
    }
}
