namespace NavSmartLib.Shared.Models.BridgeService
{
    /// <summary>Platform is "api" for the portal and its jobs, "addin" for the Excel add-in.</summary>
    public class BridgeLoginRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Language { get; set; }
        public string Platform { get; set; }
    }

    /// <summary>A Dorlevel login also opens the session on the given company databases.</summary>
    public class BridgeDorlevelLoginRequest : BridgeLoginRequest
    {
        public string[] Companies { get; set; }
    }

    /// <summary>The session opened: its id, the bridge instance serving it and the ERP user.</summary>
    public class BridgeLoginResponse
    {
        public string SessionId { get; set; }
        public string BridgeInstance { get; set; }
        public int UserId { get; set; }
        public bool IsAdmin { get; set; }
    }

    /// <summary>Ends the user's session on the given platform.</summary>
    public class BridgeLogoutRequest
    {
        public int UserId { get; set; }
        public string Platform { get; set; }
    }
}
