namespace Dorlevel.Common.Model
{
    /// <summary>
    /// One KEY/VALUE parameter of a task.
    /// </summary>
    public class TaskParam
    {
        public string KEY { get; set; }
        public string VALUE { get; set; }
    }
}
