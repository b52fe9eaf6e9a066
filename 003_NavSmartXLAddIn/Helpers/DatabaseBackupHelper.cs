using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Office.Interop.Excel;
using NavSmartXLAddIn;

namespace NavSmartLib.DatabaseBackup
{
    /// <summary>A workbook's backup in the product's database (table QDMBackup).</summary>
    public class DatabaseBackupInfo
    {
        public int Id { get; set; }
        public int WorkbookId { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

    /// <summary>
    /// Keeps each report workbook's latest saved file in the product's database (table QDMBackup),
    /// where the web portal reads it.
    /// </summary>
    public class DatabaseBackupHelper
    {
        /// <summary>
        /// Stores the saved workbook as its workbook id's backup, replacing an earlier one. A
        /// workbook without an id holds no report and is not backed up. reportIds are the reports
        /// the file holds.
        /// </summary>
        public void AutoBackupFile(Workbook workbook, List<int> reportIds)
        {
            int workbookId = new ExcelHelper().getWorkbookId(workbook);
            if (workbookId <= 0)
            {
                return;
            }

            string copy = Path.GetTempFileName();
            try
            {
                workbook.SaveCopyAs(copy);
                string errStr = string.Empty;
                AppGlobal.ExecuteNonQueryFromBaseConnection(
                    "UPDATE QDMBackup SET FileData = @FileData, ModifiedDate = GETDATE() WHERE WorkbookId = @WorkbookId " +
                    "IF @@ROWCOUNT = 0 INSERT INTO QDMBackup (WorkbookId, CreatedDate, FileData) VALUES (@WorkbookId, GETDATE(), @FileData)",
                    new[] { new SqlParameter("@WorkbookId", workbookId), new SqlParameter("@FileData", File.ReadAllBytes(copy)) }, ref errStr);
                if (!string.IsNullOrEmpty(errStr))
                {
                    throw new InvalidOperationException(errStr);
                }
            }
            finally
            {
                File.Delete(copy);
            }
        }

        /// <summary>The workbook's backup without its file, or null when it has none.</summary>
        public DatabaseBackupInfo GetDatabaseBackupFromDatabase(int workbookId)
        {
            using (var command = new SqlCommand("SELECT Id, WorkbookId, CreatedDate, ModifiedDate FROM QDMBackup WHERE WorkbookId = @WorkbookId", AppGlobal.baseConnection))
            {
                command.Parameters.AddWithValue("@WorkbookId", workbookId);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }

                    return new DatabaseBackupInfo
                    {
                        Id = Convert.ToInt32(reader["Id"]),
                        WorkbookId = Convert.ToInt32(reader["WorkbookId"]),
                        CreatedDate = Convert.ToDateTime(reader["CreatedDate"]),
                        ModifiedDate = reader["ModifiedDate"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(reader["ModifiedDate"])
                    };
                }
            }
        }
    }
}
