using System;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;

namespace NavSmartLib.Shared.DataAccess
{
    /// <summary>
    /// The unit of work over the Navigator database (connectionString), whose queries also read the
    /// ERP database erpDatabaseName. Placeholder until the data layer: it is created, but every
    /// repository and the transaction calls throw NotImplementedException.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        private readonly string _connectionString;
        private readonly string _erpDatabaseName;

        public UnitOfWork(string connectionString, string erpDatabaseName)
        {
            _connectionString = connectionString;
            _erpDatabaseName = erpDatabaseName;
        }

        public INavigatorRepository NavigatorRepository => throw NotYet();
        public IWebReportRepository WebReports => throw NotYet();
        public IWebReportsFolderRepository WebReportsFolders => throw NotYet();
        public IWebReportTaskRepository WebReportTasks => throw NotYet();
        public IUserFavoriteRepository UserFavorites => throw NotYet();
        public IUserPermissionRepository UserPermissions => throw NotYet();
        public IUserRepository Users => throw NotYet();
        public IUserProfileRepository UserProfiles => throw NotYet();
        public IFirmRepository Firms => throw NotYet();
        public IBackupRepository Backups => throw NotYet();
        public IExcelReportRepository ExcelReports => throw NotYet();
        public IReportViewerRepository ReportViewer => throw NotYet();

        public void Commit() => throw NotYet();
        public void Rollback() => throw NotYet();

        private static Exception NotYet() => new NotImplementedException("The data layer's repositories are not written yet.");
    }
}
