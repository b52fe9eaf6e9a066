using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;

namespace NavSmartLib.Shared.DataAccess.Repositories
{
    /// <summary>
    /// Runs a repository's T-SQL through its unit of work, values as parameters (the members of
    /// param); rows map to entities by column name.
    /// </summary>
    public abstract class RepositoryBase
    {
        private readonly UnitOfWork _unitOfWork;

        protected RepositoryBase(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        protected UnitOfWork UnitOfWork => _unitOfWork;

        protected Task<IEnumerable<T>> QueryAsync<T>(string sql, object param = null) =>
            _unitOfWork.RunAsync(false, (connection, transaction) => connection.QueryAsync<T>(sql, param, transaction));

        protected IEnumerable<T> Query<T>(string sql, object param = null) =>
            _unitOfWork.Run(false, (connection, transaction) => connection.Query<T>(sql, param, transaction));

        protected Task<T> FirstAsync<T>(string sql, object param) =>
            _unitOfWork.RunAsync(false, (connection, transaction) => connection.QueryFirstOrDefaultAsync<T>(sql, param, transaction));

        protected T First<T>(string sql, object param) =>
            _unitOfWork.Run(false, (connection, transaction) => connection.QueryFirstOrDefault<T>(sql, param, transaction));

        protected Task<int> ExecuteAsync(string sql, object param) =>
            _unitOfWork.RunAsync(true, (connection, transaction) => connection.ExecuteAsync(sql, param, transaction));

        protected int Execute(string sql, object param) =>
            _unitOfWork.Run(true, (connection, transaction) => connection.Execute(sql, param, transaction));

        /// <summary>Runs an INSERT into a table with an IDENTITY column and gives the new row's id.</summary>
        protected Task<int> InsertAsync(string sql, object param) =>
            _unitOfWork.RunAsync(true, (connection, transaction) => connection.ExecuteScalarAsync<int>(sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)", param, transaction));
    }
}
