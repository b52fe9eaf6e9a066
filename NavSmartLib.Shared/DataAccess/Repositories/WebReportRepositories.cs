/*
 * Repositories for web reports, their folders, scheduled update tasks and user favorites. Which
 * reports a user may see is decided in SQL: membership in an admin group shows all of them, and
 * otherwise a WebReport-type detail must tie the report to the user's own right or to a right of
 * one of its groups. AuthorityRow reads the same rights the other way round, listing who holds a
 * right on one report. Enum values are sent to SQL as ints.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;
using NavSmartLib.Shared.Enums;

namespace NavSmartLib.Shared.DataAccess.Repositories
{
    public class WebReportRepository : RepositoryBase, IWebReportRepository
    {
        // A report of the folder (folder 0: of every folder) is authorized through a right detail on
        // it under the right of the user or of one of its groups; members of an admin group see
        // every report.
        private const string AuthorizedByUser = @"SELECT r.* FROM QDMWebReport r WHERE (@FolderId = 0 OR r.FolderId = @FolderId) AND (
    EXISTS (SELECT 1 FROM NavigatorUserGroupMember m JOIN NavigatorUserGroup g ON g.Id = m.GroupId WHERE m.UserId = @UserId AND g.IsAdmin = 1)
    OR EXISTS (SELECT 1 FROM NSRightDetail d JOIN NSRight n ON n.Id = d.RightId
        WHERE d.ObjectRef = r.Id AND d.RightType = @RightType AND (
            (n.LRTYP = @UserType AND n.GroupId = @UserId)
            OR (n.LRTYP = @GroupType AND n.GroupId IN (SELECT GroupId FROM NavigatorUserGroupMember WHERE UserId = @UserId)))))
ORDER BY r.Id";

        private const string AuthorizedByGroups = @"SELECT r.* FROM QDMWebReport r WHERE (@FolderId = 0 OR r.FolderId = @FolderId) AND (
    EXISTS (SELECT 1 FROM NavigatorUserGroup WHERE Id IN @GroupIds AND IsAdmin = 1)
    OR EXISTS (SELECT 1 FROM NSRightDetail d JOIN NSRight n ON n.Id = d.RightId
        WHERE d.ObjectRef = r.Id AND d.RightType = @RightType AND n.LRTYP = @GroupType AND n.GroupId IN @GroupIds))
ORDER BY r.Id";

        /// <summary>
        /// InsertAsync and UpdateAsync share this column list, so a new column only needs adding
        /// here. Id is left out because it identifies the row.
        /// </summary>
        private const string Columns = "FolderId, Name, Published, CreatedDate, CreatedBy, ModifiedDate, ModifiedBy, TemplateJson, AdditionalInfo, Type, Source, DataStatus, DataUpdateDate, WorkbookId";

        public WebReportRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public Task<QDMWebReport> FindByIdAsync(int id) => FirstAsync<QDMWebReport>("SELECT * FROM QDMWebReport WHERE Id = @id", new { id });

        /// <summary>
        /// Synchronous form of FindByIdAsync with the same query.
        /// </summary>
        public QDMWebReport FindById(int id) => First<QDMWebReport>("SELECT * FROM QDMWebReport WHERE Id = @id", new { id });

        public Task<IEnumerable<QDMWebReport>> GetAllAuthorizedAsync(int userId, int folderId) =>
            QueryAsync<QDMWebReport>(AuthorizedByUser, new { UserId = userId, FolderId = folderId, RightType = (int)RightType.WebReport, UserType = (int)AuthorityType.User, GroupType = (int)AuthorityType.Group });

        public Task<IEnumerable<QDMWebReport>> GetAllAuthorizedAsync(int[] groupIds, int folderId) =>
            QueryAsync<QDMWebReport>(AuthorizedByGroups, new { GroupIds = groupIds, FolderId = folderId, RightType = (int)RightType.WebReport, GroupType = (int)AuthorityType.Group });

        /// <summary>
        /// Passing the report's own Id lets an edited report keep its name. For example, report 7
        /// keeping a name that only report 7 has gives false.
        /// </summary>
        public async Task<bool> IsReportNameExistsAsync(string name, int excludedReportId) =>
            await FirstAsync<int>("SELECT COUNT(1) FROM QDMWebReport WHERE Name = @name AND Id <> @excludedReportId", new { name, excludedReportId }) > 0;

        public Task<int> InsertAsync(QDMWebReport report) =>
            InsertAsync($"INSERT INTO QDMWebReport ({Columns}) VALUES (@{Columns.Replace(", ", ", @")})", report);

        public Task UpdateAsync(QDMWebReport report) =>
            ExecuteAsync($"UPDATE QDMWebReport SET {string.Join(", ", Columns.Split(',').Select(c => $"{c.Trim()} = @{c.Trim()}"))} WHERE Id = @Id", report);

        /// <summary>
        /// Only the report row is deleted; no favorite or right detail is removed here.
        /// </summary>
        public void Delete(int id) => Execute("DELETE FROM QDMWebReport WHERE Id = @id", new { id });

        /// <summary>
        /// The holders are converted to NavigatorAuthority with the titles AuthorityRow builds.
        /// </summary>
        public async Task<IEnumerable<NavigatorAuthority>> GetReportAuthorities(int reportId) =>
            (await QueryAsync<AuthorityRow>(AuthorityRow.Sql, AuthorityRow.Parameters(reportId))).Select(a => new NavigatorAuthority { Id = a.Id, Type = a.Type, Title = a.Title }).ToList();
    }

    /// <summary>A user or group holding a right on a report, with the names its title is made of.</summary>
    internal class AuthorityRow
    {
        /// <summary>
        /// DISTINCT leaves one row per holder however many details it has. For a user right
        /// n.GroupId holds the user id, so each LEFT JOIN matches only for its own authority type,
        /// and the other side's columns stay null.
        /// </summary>
        public const string Sql = @"SELECT DISTINCT n.GroupId AS Id, n.LRTYP AS Type, u.Username, u.FirstName, u.LastName, g.Name AS GroupName
FROM NSRight n JOIN NSRightDetail d ON d.RightId = n.Id
LEFT JOIN NavigatorUser u ON n.LRTYP = @UserType AND u.Id = n.GroupId
LEFT JOIN NavigatorUserGroup g ON n.LRTYP = @GroupType AND g.Id = n.GroupId
WHERE d.ObjectRef = @ReportId AND d.RightType = @RightType
ORDER BY Type, Id";

        public int Id { get; set; }
        public AuthorityType Type { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string GroupName { get; set; }

        /// <summary>A group by its name; a user by its full name, or its username without a first name.</summary>
        public string Title => Type == AuthorityType.Group ? GroupName
            : string.IsNullOrWhiteSpace(FirstName) ? Username : (FirstName + " " + LastName).Trim();

        /// <summary>
        /// Supplies the parameters that Sql needs, with every enum cast to int.
        /// </summary>
        public static object Parameters(int reportId) =>
            new { ReportId = reportId, RightType = (int)RightType.WebReport, UserType = (int)AuthorityType.User, GroupType = (int)AuthorityType.Group };
    }

    public class WebReportsFolderRepository : RepositoryBase, IWebReportsFolderRepository
    {
        public WebReportsFolderRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public Task<QDMWebReportsFolders> FindByIdAsync(int id) => FirstAsync<QDMWebReportsFolders>("SELECT * FROM QDMWebReportsFolders WHERE Id = @id", new { id });

        /// <summary>
        /// Returns the same rows as GetAllAsync, under the declared element type.
        /// </summary>
        public async Task<IEnumerable<DORRANORWebReportsFolders>> FindAllAsync() => await GetAllAsync();

        public Task<IEnumerable<QDMWebReportsFolders>> GetAllAsync() => QueryAsync<QDMWebReportsFolders>("SELECT * FROM QDMWebReportsFolders ORDER BY Id");

        public Task<QDMWebReportsFolders> FindByFolderNameAsync(string name) =>
            FirstAsync<QDMWebReportsFolders>("SELECT TOP 1 * FROM QDMWebReportsFolders WHERE Name = @name ORDER BY Id", new { name });

        public Task<IEnumerable<QDMWebReportsFolders>> GetSubFoldersAsync(int parentId) =>
            QueryAsync<QDMWebReportsFolders>("SELECT * FROM QDMWebReportsFolders WHERE ParentId = @parentId ORDER BY Id", new { parentId });

        public Task<int> InsertAsync(QDMWebReportsFolders folder) => InsertAsync("INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (@ParentId, @Name)", folder);

        public Task UpdateAsync(QDMWebReportsFolders folder) => ExecuteAsync("UPDATE QDMWebReportsFolders SET ParentId = @ParentId, Name = @Name WHERE Id = @Id", folder);

        /// <summary>
        /// Only this folder row is deleted; its subfolders and reports are not touched here.
        /// </summary>
        public Task DeleteAsync(int id) => ExecuteAsync("DELETE FROM QDMWebReportsFolders WHERE Id = @id", new { id });
    }

    public class WebReportTaskRepository : RepositoryBase, IWebReportTaskRepository
    {
        public WebReportTaskRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public Task<IEnumerable<QDMWebReportTask>> FindByReportIdAsync(int reportId) =>
            QueryAsync<QDMWebReportTask>("SELECT * FROM QDMWebReportTask WHERE ReportId = @reportId ORDER BY Id", new { reportId });

        public Task<int> InsertAsync(QDMWebReportTask task) => InsertAsync(
            @"INSERT INTO QDMWebReportTask (ReportId, UpdateFrequencyType, StartTime, CronExpression, JobKey, JobClassType, SelectedDays, SelectedMonths, DayOfMonth, RecurringInterval, RecurringIntervalType, CreatedDate, CreatedBy)
VALUES (@ReportId, @UpdateFrequencyType, @StartTime, @CronExpression, @JobKey, @JobClassType, @SelectedDays, @SelectedMonths, @DayOfMonth, @RecurringInterval, @RecurringIntervalType, @CreatedDate, @CreatedBy)", task);
    }

    public class UserFavoriteRepository : RepositoryBase, IUserFavoriteRepository
    {
        public UserFavoriteRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public Task<int> InsertAsync(QDMFavorite favorite) => InsertAsync("INSERT INTO QDMFavorite (ItemId, ItemType, UserId) VALUES (@ItemId, @ItemType, @UserId)", favorite);

        public Task DeleteFavoriteReportAsync(int itemId, int userId, FavoritesType itemType) =>
            ExecuteAsync("DELETE FROM QDMFavorite WHERE ItemId = @itemId AND UserId = @userId AND ItemType = @itemType", new { itemId, userId, itemType });

        public void DeleteReportFavorites(int reportId) =>
            Execute("DELETE FROM QDMFavorite WHERE ItemId = @reportId AND ItemType = @itemType", new { reportId, itemType = FavoritesType.WebReport });

        public Task<QDMFavorite> GetFavoriteInfoByUserIdAsync(int itemId, int userId, FavoritesType itemType) =>
            FirstAsync<QDMFavorite>("SELECT TOP 1 * FROM QDMFavorite WHERE ItemId = @itemId AND UserId = @userId AND ItemType = @itemType", new { itemId, userId, itemType });
    }
}
