namespace NavSmartLib.Shared.Models.ErpRestModels.Tiger
{
    /// <summary>
    /// Address and credentials of the Tiger ERP's REST service.
    /// </summary>
    public class TigerRestSettings
    {
        public string Url { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
