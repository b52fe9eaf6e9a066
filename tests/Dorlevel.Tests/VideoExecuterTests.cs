/*
 * Runs the video executers by name through HostTaskSettings.Create and checks their result,
 * message and SendNotification flag, as well as what they leave in DorlevelObjectCache.
 */
using Dorlevel.Common.Enum;
using Dorlevel.Common.Model;
using Dorlevel.Utils;

namespace Dorlevel.Tests;

/// <summary>
/// The video executers against the video service stand-in (test.sh starts it and sets
/// DORLEVEL_VIDEO_SERVICE).
/// </summary>
public class VideoExecuterTests
{
    /// <summary>
    /// A static constructor runs once before the class is first used, so the customer id is set
    /// before any executer runs.
    /// </summary>
    static VideoExecuterTests() => Environment.SetEnvironmentVariable("DORLEVEL_CUSTOMER_ID", "C-TEST");

    /// <summary>
    /// SYSTEMTASK false marks a run the host starts for a user, and the only parameter is the
    /// search date.
    /// </summary>
    static HostTaskSettings Settings(string searchDate, bool systemTask = true) => new()
    {
        SYSTEMTASK = systemTask,
        PARAMS = new List<TaskParam> { new() { KEY = "Youtube.SearchDate", VALUE = searchDate } },
    };

    [Fact]
    public void GetVideos_lists_the_videos_after_the_search_date_and_keeps_them_for_later_runs()
    {
        var executer = HostTaskSettings.Create("YoutubeSearchExecuter");
        var settings = Settings("01.03.2024 00:00:00");

        var result = executer.Run(settings);

        Assert.Equal(CodeExecuteStatus.Success, result.Status);
        var items = Assert.IsType<List<YoutubeItem>>(result.Result);
        // Only three of the four videos pass the search date, and they come in this order.
        Assert.Equal(new[] { "vid-badge-04", "vid-cash-03", "vid-stock-02" }, items.Select(i => i.Id));
        // Titles keep characters such as < and > as they are.
        Assert.Equal("Badges <new>", items[0].Title);
        Assert.Equal("Defining items, units and warehouses.", items[2].Description);
        // Url is composed from the video id.
        Assert.Equal("http://www.youtube.com/watch?v=vid-cash-03", items[1].Url);
        Assert.Contains(" 3 ", result.Msg);
        // Finding new videos sets SendNotification on the settings passed in.
        Assert.True(settings.SendNotification);

        // A run the host starts for a user reuses the kept list, whatever its search date.
        var later = executer.Run(Settings("01.01.2030 00:00:00", systemTask: false));
        Assert.Equal(3, Assert.IsType<List<YoutubeItem>>(later.Result).Count);
    }

    [Fact]
    public void GetVideos_with_no_new_video_sends_no_notification()
    {
        var settings = Settings("01.01.2025 00:00:00");

        var result = HostTaskSettings.Create("YoutubeSearchExecuter").Run(settings);

        Assert.Equal(CodeExecuteStatus.Success, result.Status);
        Assert.Empty(Assert.IsType<List<YoutubeItem>>(result.Result));
        Assert.False(settings.SendNotification);
    }

    [Fact]
    public void GetVideos_without_a_search_date_fails_without_notification()
    {
        var settings = new HostTaskSettings();

        var result = HostTaskSettings.Create("YoutubeSearchExecuter").Run(settings);

        // The missing Youtube.SearchDate key is caught into ExecuterEx with an Error status rather
        // than thrown from Run.
        Assert.Equal(CodeExecuteStatus.Error, result.Status);
        Assert.IsType<KeyNotFoundException>(result.ExecuterEx);
        Assert.False(settings.SendNotification);
    }

    [Fact]
    public void GetAllVideos_run_through_the_task_interface_keeps_every_video_under_its_own_key()
    {
        // The cache is a shared singleton, so the key is cleared first to see only what this run
        // stores.
        DorlevelObjectCache.Instance.Remove("AllYoutubeItems");

        var result = HostTaskSettings.Create("YoutubeSearchAllVideosExecuter").Run(new HostTaskSettings());

        Assert.Equal(CodeExecuteStatus.Success, result.Status);
        Assert.Equal("Tüm youtube videoları getirildi", result.Msg);
        // The list is not returned; it is kept in the cache instead.
        Assert.Null(result.Result);
        var all = DorlevelObjectCache.Instance.Get<List<YoutubeItem>>("AllYoutubeItems");
        Assert.Equal(4, all.Count);
        Assert.Equal("Stock cards & warehouses", all.Single(i => i.Id == "vid-stock-02").Title);
    }
}
