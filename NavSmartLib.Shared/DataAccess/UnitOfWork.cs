using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Repositories;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;

namespace NavSmartLib.Shared.DataAccess
{
    /// <summary>
    /// The unit of work over the Navigator database (connectionString); its tables are those of
    /// DataAccess/Schema.sql. The repositories share one connection, opened at their first call, and
    /// one at a time use it (handlers start several reads together). The first write begins the
    /// transaction that every later call joins; Commit keeps and Rollback drops what it wrote, and
    /// the next write begins a new one. Disposing drops a transaction left open. The report SQL of
    /// NavigatorRepository runs on this database too, as the add-in's base connection runs it, and
    /// names the objects of the ERP database (erpDatabaseName) itself.
    /// </summary>
    public class UnitOfWork : IUnitOfWork, IDisposable
    {
        private readonly string _connectionString;
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
        private SqlConnection _connection;
        private SqlTransaction _transaction;

        public UnitOfWork(string connectionString, string erpDatabaseName)
        {
            _connectionString = connectionString;
            NavigatorRepository = new NavigatorRepository(this);
            WebReports = new WebReportRepository(this);
            WebReportsFolders = new WebReportsFolderRepository(this);
            WebReportTasks = new WebReportTaskRepository(this);
            UserFavorites = new UserFavoriteRepository(this);
            UserPermissions = new UserPermissionRepository(this);
            Users = new UserRepository(this);
            UserProfiles = new UserProfileRepository(this);
            Firms = new FirmRepository(this);
            Backups = new BackupRepository(this);
            ExcelReports = new ExcelReportRepository(this);
            ReportViewer = new ReportViewerRepository(this);
        }

        public INavigatorRepository NavigatorRepository { get; }
        public IWebReportRepository WebReports { get; }
        public IWebReportsFolderRepository WebReportsFolders { get; }
        public IWebReportTaskRepository WebReportTasks { get; }
        public IUserFavoriteRepository UserFavorites { get; }
        public IUserPermissionRepository UserPermissions { get; }
        public IUserRepository Users { get; }
        public IUserProfileRepository UserProfiles { get; }
        public IFirmRepository Firms { get; }
        public IBackupRepository Backups { get; }
        public IExcelReportRepository ExcelReports { get; }
        public IReportViewerRepository ReportViewer { get; }

        public void Commit() => EndTransaction(t => t.Commit());

        public void Rollback() => EndTransaction(t => t.Rollback());

        public void Dispose()
        {
            Rollback();
            _connection?.Dispose();
            _connection = null;
        }

        /// <summary>Runs work on the shared connection, in the transaction (begun here when write and none is open) if one is.</summary>
        internal async Task<T> RunAsync<T>(bool write, Func<SqlConnection, SqlTransaction, Task<T>> work)
        {
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                if (_connection == null)
                {
                    var connection = new SqlConnection(_connectionString);
                    await connection.OpenAsync().ConfigureAwait(false);
                    _connection = connection;
                }
                if (write && _transaction == null)
                    _transaction = _connection.BeginTransaction();
                return await work(_connection, _transaction).ConfigureAwait(false);
            }
            finally
            {
                _gate.Release();
            }
        }

        internal T Run<T>(bool write, Func<SqlConnection, SqlTransaction, T> work)
        {
            return Helpers.AsyncHelper.RunSync(() => RunAsync(write, (connection, transaction) => Task.FromResult(work(connection, transaction))));
        }

        private void EndTransaction(Action<SqlTransaction> end)
        {
            _gate.Wait();
            try
            {
                if (_transaction == null) return;
                end(_transaction);
                _transaction.Dispose();
                _transaction = null;
            }
            finally
            {
                _gate.Release();
            }
        }
    }
}
