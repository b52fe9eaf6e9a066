// Does the task host's part for the executers of Dorlevel.NTask.Executer and no more: loads the
// assembly, creates each ITaskExecuter the way the host does (they are internal), hands it the
// task's settings, calls Run and prints what comes back. Before the badge check it puts back the
// badge run data of sql/ on the SQL Server of the settings file.
// Usage: dotnet run --project Dorlevel.NTask.Executer/example -- [--search-date "dd.MM.yyyy HH:mm:ss"] [executer ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorlevel.Common.Interface;
using Dorlevel.Common.Model;
using Dorlevel.Utils;
using Newtonsoft.Json;

class HostTaskSettings : ITaskSettings
{
    public bool SYSTEMTASK { get; set; }
    public bool SendNotification { get; set; }
    public IEnumerable<TaskParam> PARAMS { get; set; } = new List<TaskParam>();
}

static class Program
{
    static int Main(string[] args)
    {
        var names = args.ToList();
        string searchDate = "01.03.2024 00:00:00";
        int at = names.IndexOf("--search-date");
        if (at >= 0)
        {
            searchDate = names[at + 1];
            names.RemoveRange(at, 2);
        }

        var executerTypes = Assembly.Load("Dorlevel.NTask.Executer").GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && typeof(ITaskExecuter).IsAssignableFrom(t))
            .Where(t => names.Count == 0 || names.Contains(t.Name))
            .OrderBy(t => t.Name);

        if (executerTypes.Any(t => t.Name == "RozetKontrolExecuter"))
            SqlScripts.Rozet(Path.Combine(AppContext.BaseDirectory, "sql"));

        int failed = 0;
        foreach (var type in executerTypes)
        {
            var executer = (ITaskExecuter)Activator.CreateInstance(type, nonPublic: true);
            var settings = new HostTaskSettings
            {
                SYSTEMTASK = true,
                PARAMS = new List<TaskParam> { new TaskParam { KEY = "Youtube.SearchDate", VALUE = searchDate } },
            };

            var result = executer.Run(settings);

            Console.WriteLine("== " + type.Name);
            Console.WriteLine("Status: " + result.Status);
            if (result.Msg != null) Console.WriteLine("Msg: " + result.Msg);
            if (result.Result != null) Console.WriteLine("Result: " + JsonConvert.SerializeObject(result.Result));
            if (type.Name == "YoutubeSearchAllVideosExecuter")
                Console.WriteLine("Cached AllYoutubeItems: " + JsonConvert.SerializeObject(DorlevelObjectCache.Instance.Get<List<YoutubeItem>>("AllYoutubeItems")));
            if (result.ExecuterEx != null) Console.WriteLine("Error: " + result.ExecuterEx.Message);
            Console.WriteLine("SendNotification: " + settings.SendNotification);
            if (result.ExecuterEx != null) failed++;
        }
        return failed == 0 ? 0 : 1;
    }
}
