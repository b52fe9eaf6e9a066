using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace NavSmartLib.Shared.HttpClients
{
    /// <summary>
    /// The handler of the portal's calls to its own API: the server may present the certificate of
    /// the settings (a certificate of its own, which no authority vouches for).
    /// </summary>
    public class NavClientHandler
    {
        private readonly X509Certificate2 _certificate;

        public NavClientHandler(X509Certificate2 certificate)
        {
            _certificate = certificate;
        }

        public HttpMessageHandler GetHandler()
        {
            var handler = new HttpClientHandler();
            if (_certificate != null)
            {
                handler.ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) =>
                    errors == SslPolicyErrors.None || certificate?.GetCertHashString() == _certificate.GetCertHashString();
            }
            return handler;
        }
    }
}
