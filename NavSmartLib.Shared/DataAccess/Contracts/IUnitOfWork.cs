namespace NavSmartLib.Shared.DataAccess.Contracts
{
    /// <summary>The repositories of the Navigator database, sharing one connection and transaction.</summary>
    public interface IUnitOfWork
    {
        INavigatorRepository NavigatorRepository { get; }
    }

    /// <summary>Runs the report SQL that templates and saved reports hold.</summary>
    public interface INavigatorRepository
    {
        /// <summary>The first column of the first row the query returns, as a number.</summary>
        double ExecuteSingleValue(string sql);
    }
}
