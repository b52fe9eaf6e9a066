using System;
using Newtonsoft.Json;

namespace NavSmartLib.Shared.Models.ErpRestModels.Tiger
{
    /// <summary>A bearer token of the Tiger REST service, valid ExpiresIn seconds from CreatedAt.</summary>
    public class TigerAccessToken
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        public DateTime CreatedAt { get; set; } = DateTime.Now;

        public bool IsExpired() => DateTime.Now >= CreatedAt.AddSeconds(ExpiresIn);
    }
}
