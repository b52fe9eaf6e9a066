/*
 * Carries the outcome of a task execution as settable properties: a status code, title, message,
 * untyped result object and an exception.
 */
using Dorlevel.Common.Enum;
using Dorlevel.Common.Interface;
using System;

namespace Dorlevel.NTask.Executer
{
    public class TaskExecuteResult : ITaskExecuteResult
    {
        public CodeExecuteStatus Status { get; set; }
        public string Title { get; set; }
        public string Msg { get; set; }
        public object Result { get; set; }
        public Exception ExecuterEx { get; set; }
    }
}
