using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.Models.WrapperModels;

namespace NavSmartLib.Shared.HttpClients
{
    /// <summary>
    /// The portal's own web API as its screens call it: each call sends the language and the
    /// bearer token set here and reads the Result the API answers with.
    /// </summary>
    public interface INavClient
    {
        string AcceptLanguage { get; set; }
        string AuthenticationScheme { get; set; }
        string AuthenticationToken { get; set; }

        Task<Result<T>> GetAsync<T>(string requestUri, CancellationToken cancellationToken = default);
        Task<Result<T>> PostAsync<T>(string requestUri, object content, CancellationToken cancellationToken = default);
        Task<Result<T>> DeleteAsync<T>(string requestUri, CancellationToken cancellationToken = default);
    }
}
