/*
 * Builds the side-menu entries for the direct subfolders of one folder. For each entry, it counts
 * the reports that the authorized-report lookup returns for the current user in that subfolder.
 */
using MediatR;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.DataAccess.Contracts;
using TelleRel.Core.Services;

namespace TelleRel.Core.Features.SideMenu.Queries;

public class GetSubFoldersQuery  : IRequest<Result<IEnumerable<WebFolderMenuItemDto>>>
{
    public int ParentId { get; set; }

    public class GetSubFoldersQueryHandler : IRequestHandler<GetSubFoldersQuery, Result<IEnumerable<WebFolderMenuItemDto>>>
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ICurrentUserService _currentUser;

        public GetSubFoldersQueryHandler(IUnitOfWork unitOfWork, ICurrentUserService currentUser)
        {
            _unitOfWork = unitOfWork;
            _currentUser = currentUser;
        }

        public async Task<Result<IEnumerable<WebFolderMenuItemDto>>> Handle(GetSubFoldersQuery request, CancellationToken cancellationToken)
        {
            // An unknown or childless ParentId gives an empty list, and the loop then makes no
            // report queries.
            var subFolders = await _unitOfWork.WebReportsFolders.GetSubFoldersAsync(request.ParentId);
            var result = new List<WebFolderMenuItemDto>();

            foreach (var subFolder in subFolders)
            {
                // One awaited report query runs per subfolder, one after another, so the cost
                // grows with the number of subfolders.
                var reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId , subFolder.Id);

                // ReportCount counts only what the lookup returned for the current user, so
                // different users can see different counts for the same folder.
                result.Add(new WebFolderMenuItemDto { Id = subFolder.Id, ParentId = subFolder.ParentId, Name = subFolder.Name, ReportCount = reports.Count() });
            }

            return new SuccessResult<IEnumerable<WebFolderMenuItemDto>>(result);
        }
    }
}
