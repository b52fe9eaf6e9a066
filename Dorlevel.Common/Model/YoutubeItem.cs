namespace Dorlevel.Common.Model
{
    /// <summary>
    /// A promotional video as the task host shows it.
    /// </summary>
    public class YoutubeItem
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
    }
}
