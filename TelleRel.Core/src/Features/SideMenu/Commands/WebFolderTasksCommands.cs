/*
 * Creates, renames or moves, and deletes report folders in a tree linked by ParentId, with all
 * three commands served by one handler class. Create and update load every folder at once and walk
 * the ancestor chain with GetParentFolders to enforce the depth limit. Update uses the same walk
 * to refuse a parent that would form a loop. Each change is written through the unit of work and
 * then committed.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Models.Commands.WebFolders;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Localization;
using TelleRel.Core.Exceptions;

namespace TelleRel.Core.Features.SideMenu.Commands;

/// <summary>
/// The three commands only add the MediatR request marker to the shared model types.
/// </summary>
public class CreateWebFolderCommand : NavSmartLib.Shared.Models.Commands.WebFolders.CreateWebFolderCommand, IRequest<Result<bool>>;
public class DeleteWebFolderCommand : NavSmartLib.Shared.Models.Commands.WebFolders.DeleteWebFolderCommand, IRequest<Result<bool>>;
public class UpdateWebFolderCommand : NavSmartLib.Shared.Models.Commands.WebFolders.UpdateWebFolderCommand, IRequest<Result<bool>>;

// Tek handler servis
public class WebFolderCommandHandlers(IUnitOfWork uow, INavLocalizer localizer) : IRequestHandler<CreateWebFolderCommand, Result<bool>>, IRequestHandler<UpdateWebFolderCommand, Result<bool>>, IRequestHandler<DeleteWebFolderCommand, Result<bool>>
{
    private const int MaxDepth = 2; // maksimum 3. seviye

    // -------- Oluşturma --------
    public async Task<Result<bool>> Handle(CreateWebFolderCommand request, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(request.Name))
            throw new AppException(localizer["WebFolder.Errors.EnterFolderName"]);

        // The three lookups start together and are awaited as a group, so all of them run even
        // when the name check later fails.
        var foldersTask = uow.WebReportsFolders.FindAllAsync();
        var folderNameExistsTask = uow.WebReportsFolders.FindByFolderNameAsync(request.Name);
        var parentFolderTask = uow.WebReportsFolders.FindByIdAsync(request.ParentId);

        await Task.WhenAll(foldersTask, folderNameExistsTask, parentFolderTask);

        // Names are unique across all folders, not just among siblings, because the lookup takes
        // no parent.
        if (folderNameExistsTask.Result is not null)
            throw new AppException(localizer["WebFolder.Errors.SameNameExists"]);

        if (parentFolderTask.Result is null)
            throw new AppException(localizer["WebFolder.Errors.NoParentFolderFound"]);


        // Counts the ancestors above the chosen parent. If the parent sits under a top-level
        // folder whose ParentId matches no folder, the count is 1 and creation is allowed. One
        // level deeper the count is 2, which reaches MaxDepth and is rejected.
        int parentCount = GetParentFolders(foldersTask.Result.ToList(), parentFolderTask.Result.ParentId).Count();

        if (parentCount >= MaxDepth)
            throw new AppException(localizer["WebFolder.Errors.MaxDepthExceeded"]);

        await uow.WebReportsFolders.InsertAsync(new() { ParentId = request.ParentId, Name = request.Name });
        uow.Commit();
        return new SuccessResult<bool>(true);
    }

    // -------- Güncelleme --------
    public async Task<Result<bool>> Handle(UpdateWebFolderCommand request, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(request.Name))
            throw new AppException(localizer["WebFolder.Errors.EnterFolderName"]);

        var foldersTask = uow.WebReportsFolders.FindAllAsync();
        var folderTask = uow.WebReportsFolders.FindByIdAsync(request.FolderId);
        var parentFolderTask = uow.WebReportsFolders.FindByIdAsync(request.ParentId);
        var folderNameExistsTask = uow.WebReportsFolders.FindByFolderNameAsync(request.Name);

        await Task.WhenAll(foldersTask, folderTask, parentFolderTask , folderNameExistsTask);

        // A clash counts only when a different folder holds the name, so saving a folder under its
        // own name passes. If the folder is missing, this check is skipped and NoFolderFound is
        // thrown next.
        if (folderNameExistsTask.Result is not null && folderTask.Result is not null && folderTask.Result.Id != folderNameExistsTask.Result.Id)
            throw new AppException(localizer["WebFolder.Errors.SameNameExists"]);
        

        var folder = folderTask.Result;
        if (folder is null)
            throw new AppException(localizer["WebFolder.Errors.NoFolderFound"]);

        // ParentId 0 marks a top-level folder, which can be neither renamed nor moved.
        if (folder.ParentId == 0)
            throw new AppException(localizer["WebFolder.Errors.MainFolderCannotBeModified"]);

        if (parentFolderTask.Result is null)
            throw new AppException(localizer["WebFolder.Errors.NoParentFolderFound"]);

        // The new parent may be neither the folder itself nor one of its subfolders.
        if (GetParentFolders(foldersTask.Result.ToList(), request.ParentId).Any(f => f.Id == folder.Id))
            throw new AppException(localizer["WebFolder.Errors.NoParentFolderFound"]);

        // As in create, depth is measured from the new parent upward.
        int parentCount = GetParentFolders(foldersTask.Result.ToList(), parentFolderTask.Result.ParentId).Count();

        if (parentCount >= MaxDepth)
            throw new AppException(localizer["WebFolder.Errors.MaxDepthExceeded"]);

        // Name and ParentId are both overwritten, even when the request repeats the current
        // values.
        folder.ParentId = request.ParentId;
        folder.Name = request.Name;
        await uow.WebReportsFolders.UpdateAsync(folder);
        uow.Commit();
        return new SuccessResult<bool>(true);
    }

    // -------- Silme --------
    public async Task<Result<bool>> Handle(DeleteWebFolderCommand request, CancellationToken cancellationToken)
    {
        var folder = await uow.WebReportsFolders.FindByIdAsync(request.FolderId);
        if (folder is null)
            throw new AppException(localizer["WebFolder.Errors.NoFolderFound"]);

        if (folder.ParentId == 0)
            throw new AppException(localizer["WebFolder.Errors.MainFolderCannotBeDeleted"]);

        // Top-level folders were refused above, so deletion only reaches nested folders.
        await uow.WebReportsFolders.DeleteAsync(folder.Id);
        uow.Commit();
        return new SuccessResult<bool>(true);
    }

    /// <summary>
    /// Lazily yields the folder with the given id, then its parent, and so on, stopping when an id
    /// matches no folder. For folders 1 (parent 0), 2 (parent 1) and 3 (parent 2), a call with 3
    /// yields 3, 2, 1. The walk assumes the links contain no loop, and the update check keeps a
    /// move from creating one.
    /// </summary>
    public IEnumerable<NavSmartLib.Shared.DataAccess.Entities.DORRANORWebReportsFolders> GetParentFolders(List<NavSmartLib.Shared.DataAccess.Entities.DORRANORWebReportsFolders> folders, int parentId)
    {
        var parent = folders.FirstOrDefault(p => p.Id == parentId);
        if (parent == null)
            yield break;

        yield return parent;

        foreach (var grandParent in GetParentFolders(folders, parent.ParentId))
            yield return grandParent;
    }
}
