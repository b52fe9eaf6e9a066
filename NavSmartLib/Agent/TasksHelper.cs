using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using NavSmartLib.Helper;

namespace NavSmartLib.Agent
{
    /// <summary>The agent's tasks on the product's database (table QDM_TASKS): the workbooks it refreshes and how often.</summary>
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

        /// <summary>The tasks (ID, TASKNAME, FILENAME, PERIODMIN, LASTRUN_DATE), or null with errStr set.</summary>
        public DataTable getTasks(ref string errStr)
        {
            return new LThreadSafeDBIO(_connectionString).GetDataTableOfQueryFromBaseConnection(
                "SELECT ID, TASKNAME, FILENAME, PERIODMIN, LASTRUN_DATE FROM QDM_TASKS ORDER BY ID", null, 0, ref errStr);
        }

        public bool addTask(string taskName, string fileName, int periodMin, ref string errStr)
        {
            return execute("INSERT INTO QDM_TASKS (TASKNAME, FILENAME, PERIODMIN) VALUES (@TASKNAME, @FILENAME, @PERIODMIN)",
                new[] { new SqlParameter("@TASKNAME", taskName), new SqlParameter("@FILENAME", fileName), new SqlParameter("@PERIODMIN", periodMin) }, ref errStr);
        }

        public bool deleteTask(int id, ref string errStr)
        {
            return execute("DELETE FROM QDM_TASKS WHERE ID = @ID", new[] { new SqlParameter("@ID", id) }, ref errStr);
        }

        private bool execute(string sql, SqlParameter[] parameters, ref string errStr)
        {
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var command = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    command.Parameters.AddRange(parameters);
                    return command.ExecuteNonQuery() > 0;
                }
            }
            catch (SqlException ex)
            {
                errStr = ex.Message;
                return false;
            }
        }
    }
}
