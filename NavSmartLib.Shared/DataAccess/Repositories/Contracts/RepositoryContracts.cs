using System.Collections.Generic;
using System.Threading.Tasks;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.DTOs;

namespace NavSmartLib.Shared.DataAccess.Repositories.Contracts
{
    public interface IWebReportRepository
    {
        Task<QDMWebReport> FindByIdAsync(int id);
        QDMWebReport FindById(int id);

        /// <summary>The reports of the folder the user may see: through a right of the user or of one of its groups; all of them for an admin.</summary>
        Task<IEnumerable<QDMWebReport>> GetAllAuthorizedAsync(int userId, int folderId);

        /// <summary>The reports of the folder the groups have a right on.</summary>
        Task<IEnumerable<QDMWebReport>> GetAllAuthorizedAsync(int[] groupIds, int folderId);

        /// <summary>Whether a report other than excludedReportId has this name.</summary>
        Task<bool> IsReportNameExistsAsync(string name, int excludedReportId);

        /// <summary>Inserts the report and returns its new id.</summary>
        Task<int> InsertAsync(QDMWebReport report);
        Task UpdateAsync(QDMWebReport report);
        void Delete(int id);

        /// <summary>The users and groups holding a right on the report.</summary>
        Task<IEnumerable<NavigatorAuthority>> GetReportAuthorities(int reportId);
    }

    public interface IWebReportsFolderRepository
    {
        Task<QDMWebReportsFolders> FindByIdAsync(int id);
        Task<IEnumerable<DORRANORWebReportsFolders>> FindAllAsync();
        Task<IEnumerable<QDMWebReportsFolders>> GetAllAsync();
        Task<QDMWebReportsFolders> FindByFolderNameAsync(string name);
        Task<IEnumerable<QDMWebReportsFolders>> GetSubFoldersAsync(int parentId);
        Task<int> InsertAsync(QDMWebReportsFolders folder);
        Task UpdateAsync(QDMWebReportsFolders folder);
        Task DeleteAsync(int id);
    }

    public interface IWebReportTaskRepository
    {
        Task<IEnumerable<QDMWebReportTask>> FindByReportIdAsync(int reportId);
        Task<int> InsertAsync(QDMWebReportTask task);
    }

    public interface IUserFavoriteRepository
    {
        Task<int> InsertAsync(QDMFavorite favorite);
        Task DeleteFavoriteReportAsync(int itemId, int userId, FavoritesType itemType);

        /// <summary>Removes every user's favourite of the report.</summary>
        void DeleteReportFavorites(int reportId);
        Task<QDMFavorite> GetFavoriteInfoByUserIdAsync(int itemId, int userId, FavoritesType itemType);
    }

    public interface IUserPermissionRepository
    {
        /// <summary>The rights of the user or group (LRTYP = type) with their details, or null.</summary>
        Task<NSRight> FindByGroupIdAsync(int id, AuthorityType type);
        NSRight FindByGroupId(int id, AuthorityType type);

        /// <summary>Inserts or updates the right and inserts its new details.</summary>
        Task SaveAsync(NSRight right);
        void Save(NSRight right);

        /// <summary>The users and groups holding a right on the report.</summary>
        List<AuthoritySelectionItemDto> FindByWebReportId(int reportId);
        Task<NSRightDetail> FindPermissionDetailAsync(int reportId, int id, AuthorityType type);
        Task DeletePermissionDetailAsync(int detailId);
    }

    public interface IUserRepository
    {
        Task<NavigatorUser> FindByIdAsync(int id);
        Task<NavigatorUser> FindByUsernameAsync(string username);
        Task<IEnumerable<NavigatorUser>> GetAllAsync();
        Task<NavigatorUserGroup> GetGroupByIdAsync(int id);
        Task<IEnumerable<NavigatorUserGroup>> GetGroupsAsync();
    }

    public interface IUserProfileRepository
    {
        Task<QDMUserProfile> FindByUserIdAsync(int userId);
        Task<int> InsertAsync(QDMUserProfile profile);
        Task UpdateAsync(QDMUserProfile profile);
        Task UpdateUserProfileByUserIdAsync(QDMUserProfile profile);
    }

    public interface IFirmRepository
    {
        Task<IEnumerable<NavigatorFirm>> GetAllAsync();
        Task<IEnumerable<NavigatorFirm>> FindByFirmIdsAsync(IEnumerable<int> firmIds);
    }

    public interface IBackupRepository
    {
        /// <summary>The workbook's latest backup; without withFileData its FileData stays null.</summary>
        Task<QDMBackup> FindByWorkbookIdAsync(int workbookId, bool withFileData = true);
    }

    public interface IExcelReportRepository
    {
        Task<QDMXlSmartReport> FindByIdAsync(int id);
        Task<IEnumerable<QDMXlSmartColumn>> GetColumnsAsync(int reportId);
        Task<IEnumerable<QDMXlSmartFilter>> GetSelectedFilterFieldList(int reportId);
        Task InsertFilterAsync(QDMXlSmartFilter filter);
    }

    public interface IReportViewerRepository
    {
        QDMReportViewer FindByKey(string key);
    }
}
