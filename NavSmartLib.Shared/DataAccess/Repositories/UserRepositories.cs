/*
 * Repositories for users, groups, profiles, rights and firms, all issuing Dapper SQL through
 * RepositoryBase. A user is assembled from three queries: the user rows, then the group
 * memberships and firm links for the same selection, matched in memory. A right is stored as one
 * NSRight head row plus NSRightDetail rows, and the head must be saved before its details because
 * they carry its Id. Synchronous variants block on the async ones through AsyncHelper.RunSync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.DataAccess.Repositories.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.DTOs;

namespace NavSmartLib.Shared.DataAccess.Repositories
{
    public class UserRepository : RepositoryBase, IUserRepository
    {
        public UserRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The lookup goes through FindAsync, so the user comes with its groups and firms; when no
        /// user has the id the result is null.
        /// </summary>
        public async Task<NavigatorUser> FindByIdAsync(int id) => (await FindAsync("Id = @id", new { id })).FirstOrDefault();

        /// <summary>
        /// The lookup goes through FindAsync like FindByIdAsync, so the user comes with its groups
        /// and firms.
        /// </summary>
        public async Task<NavigatorUser> FindByUsernameAsync(string username) => (await FindAsync("Username = @username", new { username })).FirstOrDefault();

        /// <summary>
        /// The always-true condition makes FindAsync select every user, and its sub-selects then
        /// cover every membership and firm link.
        /// </summary>
        public Task<IEnumerable<NavigatorUser>> GetAllAsync() => FindAsync("1 = 1", null);

        public Task<NavigatorUserGroup> GetGroupByIdAsync(int id) => FirstAsync<NavigatorUserGroup>("SELECT * FROM NavigatorUserGroup WHERE Id = @id", new { id });

        public Task<IEnumerable<NavigatorUserGroup>> GetGroupsAsync() => QueryAsync<NavigatorUserGroup>("SELECT * FROM NavigatorUserGroup ORDER BY Id");

        /// <summary>The users the condition selects, each with its groups and firms.</summary>
        private async Task<IEnumerable<NavigatorUser>> FindAsync(string condition, object param)
        {
            // The condition text is pasted into all three queries, so it may refer only to
            // NavigatorUser columns and to names in param; for example, "Id = @id" with new { id =
            // 5 }.
            var users = (await QueryAsync<NavigatorUser>($"SELECT Id, Username, FirstName, LastName, EmailAddress FROM NavigatorUser WHERE {condition} ORDER BY Id", param)).ToList();
            // The same condition becomes a sub-select, so memberships and firms are fetched for
            // exactly the users read above, with one query each instead of one per user.
            var selected = $"(SELECT Id FROM NavigatorUser WHERE {condition})";
            // Memberships come joined to their group so that name and admin flag arrive in the
            // same row, ordered by group Id.
            var groups = await QueryAsync<MemberRow>($"SELECT m.UserId, g.Id, g.Name, g.IsAdmin FROM NavigatorUserGroupMember m JOIN NavigatorUserGroup g ON g.Id = m.GroupId WHERE m.UserId IN {selected} ORDER BY g.Id", param);
            // FirmId is aliased to Id so that the firm rows fit MemberRow.
            var firms = await QueryAsync<MemberRow>($"SELECT UserId, FirmId AS Id FROM NavigatorUserFirm WHERE UserId IN {selected} ORDER BY FirmId", param);
            // Matching happens in memory, so a user with no memberships or firms gets empty lists,
            // not null.
            foreach (var user in users)
            {
                user.Groups = groups.Where(g => g.UserId == user.Id).Select(g => new NavigatorUserGroup { Id = g.Id, Name = g.Name, IsAdmin = g.IsAdmin }).ToList();
                // Firms are kept as bare firm ids in ascending order.
                user.Firms = firms.Where(f => f.UserId == user.Id).Select(f => f.Id).ToList();
            }
            return users;
        }

        /// <summary>
        /// Both link queries fill this row shape. The membership query sets all four properties;
        /// the firm query sets only UserId and Id (the firm id), leaving Name null and IsAdmin
        /// false.
        /// </summary>
        private class MemberRow
        {
            public int UserId { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public bool IsAdmin { get; set; }
        }
    }

    public class UserProfileRepository : RepositoryBase, IUserProfileRepository
    {
        public UserProfileRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// When a user has several profiles, the one with the lowest Id is returned.
        /// </summary>
        public Task<QDMUserProfile> FindByUserIdAsync(int userId) => FirstAsync<QDMUserProfile>("SELECT TOP 1 * FROM QDMUserProfile WHERE UserId = @userId ORDER BY Id", new { userId });

        public Task<int> InsertAsync(QDMUserProfile profile) => InsertAsync("INSERT INTO QDMUserProfile (UserId, Photo) VALUES (@UserId, @Photo)", profile);

        /// <summary>
        /// The row is matched by its own Id, and this update can also move the profile to another
        /// user.
        /// </summary>
        public Task UpdateAsync(QDMUserProfile profile) => ExecuteAsync("UPDATE QDMUserProfile SET UserId = @UserId, Photo = @Photo WHERE Id = @Id", profile);

        /// <summary>
        /// Rows are matched by UserId and only Photo changes, on every profile row of that user.
        /// </summary>
        public Task UpdateUserProfileByUserIdAsync(QDMUserProfile profile) => ExecuteAsync("UPDATE QDMUserProfile SET Photo = @Photo WHERE UserId = @UserId", profile);
    }

    public class UserPermissionRepository : RepositoryBase, IUserPermissionRepository
    {
        public UserPermissionRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Reads the head for the group or user id under the given authority type (the LRTYP
        /// column), then its details in Id order. When no head exists the result is null and the
        /// detail query is not run.
        /// </summary>
        public async Task<NSRight> FindByGroupIdAsync(int id, AuthorityType type)
        {
            var right = await FirstAsync<NSRight>("SELECT TOP 1 * FROM NSRight WHERE GroupId = @id AND LRTYP = @type ORDER BY Id", new { id, type });
            if (right != null)
                right.Details = (await QueryAsync<NSRightDetail>("SELECT * FROM NSRightDetail WHERE RightId = @Id ORDER BY Id", new { right.Id })).ToList();
            return right;
        }

        /// <summary>
        /// Blocks the calling thread until the async lookup has finished.
        /// </summary>
        public NSRight FindByGroupId(int id, AuthorityType type) => Helpers.AsyncHelper.RunSync(() => FindByGroupIdAsync(id, type));

        public async Task SaveAsync(NSRight right)
        {
            // An Id of 0 marks a new head: it is inserted and the result of InsertAsync becomes
            // its Id; any other Id updates the existing row.
            if (right.Id == 0)
                right.Id = await InsertAsync("INSERT INTO NSRight (GroupId, LRTYP) VALUES (@GroupId, @LRTYP)", right);
            else
                await ExecuteAsync("UPDATE NSRight SET GroupId = @GroupId, LRTYP = @LRTYP WHERE Id = @Id", right);
            // Only details with Id 0 are written. Details already saved are left as they are, and
            // this method deletes no detail.
            foreach (var detail in right.Details.Where(d => d.Id == 0))
            {
                // A new head's Id is known only after the insert above, which is why the head is
                // saved first.
                detail.RightId = right.Id;
                // InsertDetail skips the insert when the same RightId, ObjectRef and RightType
                // already exist. The Id is therefore read back by those three keys, and a repeated
                // detail takes the Id of the row already kept.
                await ExecuteAsync(InsertDetail, detail);
                detail.Id = await FirstAsync<int>(FindDetail, detail);
            }
        }

        /// <summary>
        /// The returned true only gives RunSync a result type.
        /// </summary>
        public void Save(NSRight right) => Helpers.AsyncHelper.RunSync(async () =>
        {
            await SaveAsync(right);
            return true;
        });

        /// <summary>A right holds one detail per object and right type: a new one that repeats a kept one is that one.</summary>
        private const string InsertDetail = @"IF NOT EXISTS (SELECT 1 FROM NSRightDetail WHERE RightId = @RightId AND ObjectRef = @ObjectRef AND RightType = @RightType)
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@RightId, @ObjectRef, @RightType)";

        /// <summary>
        /// When several rows match, the lowest Id is returned.
        /// </summary>
        private const string FindDetail = "SELECT TOP 1 Id FROM NSRightDetail WHERE RightId = @RightId AND ObjectRef = @ObjectRef AND RightType = @RightType ORDER BY Id";

        /// <summary>
        /// Lists the users and groups that hold a web-report right on the report, using the same
        /// AuthorityRow query as WebReportRepository.GetReportAuthorities.
        /// </summary>
        public List<AuthoritySelectionItemDto> FindByWebReportId(int reportId) =>
            Query<AuthorityRow>(AuthorityRow.Sql, AuthorityRow.Parameters(reportId)).Select(a => new AuthoritySelectionItemDto { Id = a.Id, Type = a.Type, Title = a.Title }).ToList();

        /// <summary>
        /// Finds the detail granting the web-report right on reportId to the group or user id of
        /// the given authority type. The detail's right type is fixed to WebReport, and the lowest
        /// Id wins.
        /// </summary>
        public Task<NSRightDetail> FindPermissionDetailAsync(int reportId, int id, AuthorityType type) => FirstAsync<NSRightDetail>(
            "SELECT TOP 1 d.* FROM NSRightDetail d JOIN NSRight n ON n.Id = d.RightId WHERE d.ObjectRef = @reportId AND d.RightType = @rightType AND n.GroupId = @id AND n.LRTYP = @type ORDER BY d.Id",
            new { reportId, rightType = (int)RightType.WebReport, id, type });

        /// <summary>
        /// Removes one detail by its own Id and leaves its head NSRight row in place.
        /// </summary>
        public Task DeletePermissionDetailAsync(int detailId) => ExecuteAsync("DELETE FROM NSRightDetail WHERE Id = @detailId", new { detailId });
    }

    public class FirmRepository : RepositoryBase, IFirmRepository
    {
        public FirmRepository(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public Task<IEnumerable<NavigatorFirm>> GetAllAsync() => QueryAsync<NavigatorFirm>("SELECT * FROM NavigatorFirm ORDER BY Id");

        /// <summary>
        /// Dapper expands the array into an IN list with one parameter per id; ToArray enumerates
        /// the given sequence once.
        /// </summary>
        public Task<IEnumerable<NavigatorFirm>> FindByFirmIdsAsync(IEnumerable<int> firmIds) =>
            QueryAsync<NavigatorFirm>("SELECT * FROM NavigatorFirm WHERE Id IN @firmIds ORDER BY Id", new { firmIds = firmIds.ToArray() });
    }
}
