using System;
using Dorlevel.Common.Enum;

namespace Dorlevel.Common.Interface
{
    /// <summary>
    /// What a task run hands back to the host.
    /// </summary>
    public interface ITaskExecuteResult
    {
        CodeExecuteStatus Status { get; set; }
        string Title { get; set; }
        string Msg { get; set; }
        object Result { get; set; }
        Exception ExecuterEx { get; set; }
    }
}
