using System.Runtime.InteropServices;

namespace NavSmartLib.Agent
{
    /// <summary>The agent's scheduled tasks on the product's database (the task list comes with issue 14).</summary>
    public class TasksHelper
    {
        private readonly string _connectionString;

        public TasksHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>Lets go of an Excel object the agent opened; objects that are not COM objects need nothing.</summary>
        public void releaseObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }
    }
}
