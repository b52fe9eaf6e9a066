namespace TelleRel.Common.Models
{
    /// <summary>A language the portal offers: the culture code of the cookie, the bridge's language code and its own name.</summary>
    public class Culture
    {
        public string Code { get; set; }
        public string BridgeLanguageCode { get; set; }
        public string DisplayName { get; set; }
    }
}
