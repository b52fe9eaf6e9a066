namespace NavSmartLib.Shared.Models.ErpRestModels.Dorlevel
{
    /// <summary>
    /// Address and credentials of the Dorlevel ERP's REST service.
    /// </summary>
    public class DorlevelRestSettings
    {
        public string Url { get; set; }
        public int BranchCode { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseUser { get; set; }
        public string DatabasePassword { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
