namespace Dorlevel.Common.Interface
{
    /// <summary>
    /// A task the task host runs: it creates the executer, hands it the task's settings and reads the result.
    /// </summary>
    public interface ITaskExecuter
    {
        ITaskExecuteResult Run(ITaskSettings pTaskSettings);
    }
}
