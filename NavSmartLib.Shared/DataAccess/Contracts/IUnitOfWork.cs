using System.Data;
using System.Threading.Tasks;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;

namespace NavSmartLib.Shared.DataAccess.Contracts
{
    /// <summary>
    /// The repositories of the Navigator database, sharing one connection and transaction:
    /// Commit keeps what they wrote, Rollback drops it.
    /// </summary>
    public interface IUnitOfWork
    {
        INavigatorRepository NavigatorRepository { get; }
        IWebReportRepository WebReports { get; }
        IWebReportsFolderRepository WebReportsFolders { get; }
        IWebReportTaskRepository WebReportTasks { get; }
        IUserFavoriteRepository UserFavorites { get; }
        IUserPermissionRepository UserPermissions { get; }
        IUserRepository Users { get; }
        IUserProfileRepository UserProfiles { get; }
        IFirmRepository Firms { get; }
        IBackupRepository Backups { get; }
        IExcelReportRepository ExcelReports { get; }
        IReportViewerRepository ReportViewer { get; }

        void Commit();
        void Rollback();
    }

    /// <summary>Runs the report SQL that templates and saved reports hold.</summary>
    public interface INavigatorRepository
    {
        /// <summary>The first column of the first row the query returns, as a number.</summary>
        double ExecuteSingleValue(string sql);

        /// <summary>Runs the stored procedure with its saved parameter text.</summary>
        Task ExecuteStoredProcedureAsync(string storedProcedureName, string parameters);

        Task<DataTable> ExecuteQueryAsync(string query);
    }
}
