namespace Dorlevel.Common.Enum
{
    /// <summary>
    /// How a task run ended.
    /// </summary>
    public enum CodeExecuteStatus
    {
        Success = 0,
        Error = 1,
    }
}
