namespace NavSmartLib.Shared.Models.DTOs
{
    /// <summary>An issued access token, its bridge session and its expiry in Unix seconds.</summary>
    public class AccessTokenDto
    {
        public string AccessToken { get; set; }
        public long ExpiresIn { get; set; }
        public string SessionId { get; set; }
    }
}
