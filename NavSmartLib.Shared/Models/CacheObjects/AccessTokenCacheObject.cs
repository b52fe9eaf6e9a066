namespace NavSmartLib.Shared.Models.CacheObjects
{
    /// <summary>What the cache keeps for an issued access token: whether it was revoked.</summary>
    public class AccessTokenCacheObject
    {
        public bool Revoked { get; set; }
    }
}
