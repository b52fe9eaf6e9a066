using System.Threading;
using System.Threading.Tasks;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;

namespace NavSmartLib.Shared.HttpClients
{
    /// <summary>
    /// The ERP bridge service: opens and closes ERP sessions, runs service methods and computes
    /// worksheet formula values within a session.
    /// </summary>
    public interface IBridgeServiceClient
    {
        /// <summary>The language the bridge answers its messages in, e.g. "tr-TR".</summary>
        void SetAcceptLanguageHeader(string language);

        /// <summary>A BridgeDorlevelLoginRequest also names the companies the session opens.</summary>
        Task<Result<BridgeLoginResponse>> LoginAsync(BridgeLoginRequest request, CancellationToken cancellationToken = default);

        Task<Result<bool>> LogoutAsync(BridgeLogoutRequest request, CancellationToken cancellationToken = default);

        Task<Result<BridgeMethodResponse>> ExecuteAsync(BridgeMethodRequest request, CancellationToken cancellationToken = default);

        Task<Result<BridgeMethodResponse>> GetFormulaResultAsync(BridgeFunctionRequest request, CancellationToken cancellationToken = default);
    }
}
