using Dorlevel.Common.Interface;
using Dorlevel.Common.Model;
using Dorlevel.NTask.Executer;

namespace Dorlevel.Tests;

/// <summary>
/// The task host's part: creates an executer of the plug-in assembly by its name (they are
/// internal) and hands it settings.
/// </summary>
class HostTaskSettings : ITaskSettings
{
    public bool SYSTEMTASK { get; set; } = true;
    public bool SendNotification { get; set; }
    public IEnumerable<TaskParam> PARAMS { get; set; } = new List<TaskParam>();

    public static ITaskExecuter Create(string name) =>
        (ITaskExecuter)Activator.CreateInstance(typeof(TaskExecuteResult).Assembly.GetType("Dorlevel.NTask.Executer." + name)!, nonPublic: true)!;
}
