using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;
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

        /// <summary>Every backup without its file (Id, WorkbookId, CreatedDate, ModifiedDate), or null with errStr set.</summary>
        public DataTable GetDatabaseBackups(ref string errStr)
        {
            return new LThreadSafeDBIO(DbConfigHelper.getConnStr(AppGlobal.appDBInfo)).GetDataTableOfQueryFromBaseConnection(
                "SELECT Id, WorkbookId, CreatedDate, ModifiedDate FROM QDMBackup ORDER BY Id", null, 0, ref errStr);
        }

        /// <summary>Writes the backup's file to the temporary folder and opens it in Excel.</summary>
        public void OpenBackup(int id)
        {
            string errStr = string.Empty;
            var file = AppGlobal.GetExecuteScalarResultFromBaseConnection("SELECT FileData FROM QDMBackup WHERE Id = @Id", new[] { new SqlParameter("@Id", id) }, ref errStr) as byte[];
            if (file == null)
            {
                throw new InvalidOperationException(string.IsNullOrEmpty(errStr) ? $"Yedek bulunamadı ({id})." : errStr);
            }
            string path = Path.Combine(Path.GetTempPath(), $"Yedek_{id}.xlsx");
            File.WriteAllBytes(path, file);
            ((Application)ExcelDnaUtil.Application).Workbooks.Open(path);
        }

        public void DeleteBackup(int id)
        {
            string errStr = string.Empty;
            AppGlobal.ExecuteNonQueryFromBaseConnection("DELETE FROM QDMBackup WHERE Id = @Id", new[] { new SqlParameter("@Id", id) }, ref errStr);
            if (!string.IsNullOrEmpty(errStr))
            {
                throw new InvalidOperationException(errStr);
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
