using System.Collections.Generic;
using Dorlevel.Common.Model;

namespace Dorlevel.Common.Interface
{
    /// <summary>
    /// The settings of one task as the host hands them to its executer. The executer may switch
    /// SendNotification off when its run has nothing to tell.
    /// </summary>
    public interface ITaskSettings
    {
        bool SYSTEMTASK { get; }
        bool SendNotification { get; set; }
        IEnumerable<TaskParam> PARAMS { get; }
    }
}
