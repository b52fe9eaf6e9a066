/*
 * Four repositories turn calls into parameterized Dapper SQL through the helpers of RepositoryBase
 * and the unit of work it is built on. They cover workbook backups, the add-in's report with its
 * columns and filters, report-viewer entries found by key, and SQL text run as written for reports
 * and worksheet functions. Values go in as an anonymous object or an entity, and their property
 * names must match the @ names in the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Dapper;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;

namespace NavSmartLib.Shared.DataAccess.Repositories
{
    public class BackupRepository : RepositoryBase, IBackupRepository
    {
        public BackupRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Only the newest backup of the workbook is read, the one with the highest Id. With
        /// withFileData false the FileData column is left out of the select, so the file content is
        /// not read and that property keeps its default.
        /// </summary>
        public Task<QDMBackup> FindByWorkbookIdAsync(int workbookId, bool withFileData = true) => FirstAsync<QDMBackup>(
            $"SELECT TOP 1 Id, WorkbookId, CreatedDate, ModifiedDate{(withFileData ? ", FileData" : "")} FROM QDMBackup WHERE WorkbookId = @workbookId ORDER BY Id DESC",
            new { workbookId });
    }

    public class ExcelReportRepository : RepositoryBase, IExcelReportRepository
    {
        public ExcelReportRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>The add-in's report (QDM_XLSMART), whose id the pivot and query-table templates carry; it saves no procedure arguments.</summary>
        public Task<QDMXlSmartReport> FindByIdAsync(int id) => FirstAsync<QDMXlSmartReport>(
            "SELECT ID AS Id, STOREDPROC AS StoredProcedureName, MODELTYPE AS ModelType, MODELNAME AS ModelName, REPORTSQL AS Query FROM QDM_XLSMART WHERE ID = @id",
            new { id });

        /// <summary>
        /// The report's columns are read in Id order.
        /// </summary>
        public Task<IEnumerable<QDMXlSmartColumn>> GetColumnsAsync(int reportId) =>
            QueryAsync<QDMXlSmartColumn>("SELECT * FROM QDMXlSmartColumn WHERE ReportId = @reportId ORDER BY Id", new { reportId });

        /// <summary>
        /// The report's chosen filter fields are read in Id order.
        /// </summary>
        public Task<IEnumerable<QDMXlSmartFilter>> GetSelectedFilterFieldList(int reportId) =>
            QueryAsync<QDMXlSmartFilter>("SELECT * FROM QDMXlSmartFilter WHERE ReportId = @reportId ORDER BY Id", new { reportId });

        /// <summary>
        /// ReportId, Name, Caption and FieldType are bound from the filter's properties, and the
        /// new row's Id is not read back.
        /// </summary>
        public Task InsertFilterAsync(QDMXlSmartFilter filter) =>
            ExecuteAsync("INSERT INTO QDMXlSmartFilter (ReportId, Name, Caption, FieldType) VALUES (@ReportId, @Name, @Caption, @FieldType)", filter);
    }

    public class ReportViewerRepository : RepositoryBase, IReportViewerRepository
    {
        public ReportViewerRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// When several entries share a key, the one with the lowest Id wins. Key is bracketed
        /// because KEY is a reserved word in T-SQL.
        /// </summary>
        public QDMReportViewer FindByKey(string key) => First<QDMReportViewer>("SELECT TOP 1 * FROM QDMReportViewer WHERE [Key] = @key ORDER BY Id", new { key });
    }

    /// <summary>Runs the SQL text a report or a worksheet function holds as it is written.</summary>
    public class NavigatorRepository : RepositoryBase, INavigatorRepository
    {
        public NavigatorRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>The first column of the first row as a number; 0 when the query gives none.</summary>
        public double ExecuteSingleValue(string sql)
        {
            // ExecuteScalar gives the first column of the first row, or null when there are no
            // rows. A NULL in that cell comes back as DBNull, so both cases map to 0 on the next
            // line.
            var value = UnitOfWork.Run(false, (connection, transaction) => connection.ExecuteScalar(sql, null, transaction));
            return value == null || value is DBNull ? 0 : Convert.ToDouble(value);
        }

        /// <summary>EXEC of the procedure with its saved argument list (e.g. "@Year = 2024, @Firm = 1").</summary>
        public Task ExecuteStoredProcedureAsync(string storedProcedureName, string parameters) =>
            ExecuteAsync($"EXEC {storedProcedureName} {parameters}", null);

        public Task<DataTable> ExecuteQueryAsync(string query) => UnitOfWork.RunAsync(false, async (connection, transaction) =>
        {
            // table.Load reads the first result set into the table and the reader is disposed
            // afterwards, so the caller gets the rows with no reader left open.
            var table = new DataTable();
            using (var reader = await connection.ExecuteReaderAsync(query, null, transaction))
                table.Load(reader);
            return table;
        });
    }
}
