namespace Dorlevel.Common.Models
{
    /// <summary>
    /// A video as the video service lists it.
    /// </summary>
    public class YouTubeVideo
    {
        public string VideoID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
