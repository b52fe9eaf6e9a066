using System.Threading.Tasks;
using NavSmartLib.Shared.Models.ErpRestModels.Tiger;

namespace NavSmartLib.Shared.HttpClients.Erp.Tiger
{
    /// <summary>Issues Tiger REST tokens for a user on a firm.</summary>
    public interface ITigerTokenClient
    {
        Task<TigerAccessToken> GetAccessTokenAsync(string username, string password, string firmId);
    }
}
