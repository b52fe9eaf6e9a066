namespace Dorlevel.Common.Models
{
    /// <summary>
    /// The video service's token: its time stamp is sent back encrypted with the next call.
    /// </summary>
    public class Token
    {
        public string TimeStamp { get; set; }
    }
}
