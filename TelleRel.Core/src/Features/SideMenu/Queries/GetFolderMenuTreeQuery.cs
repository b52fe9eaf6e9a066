/*
 * Builds the side-menu folder list for the current user. Every folder is loaded, and each one gets
 * a count of the reports this user is authorized to see in it. Folders are then dropped for
 * emptiness, and the rest go through the request's Filter, Sort and Paginate steps in that order,
 * so paging works on the already filtered and sorted list.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.SideMenu.Queries
{
    public class GetFolderMenuTreeQuery : IRequest<Result<PaginatedList<WebFolderMenuItemDto>>>
    {
        /// <summary>
        /// When false, folders with a zero report count are hidden unless they sit at the top level
        /// (ParentId 0).
        /// </summary>
        public bool ShowEmptyFolders { get; set; }
        public string Sort { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public List<Filter> Filters { get; set; }

        public class GetFolderMenuTreeQueryHandler : IRequestHandler<GetFolderMenuTreeQuery, Result<PaginatedList<WebFolderMenuItemDto>>>
        {
            private readonly IUnitOfWork _unitOfWork;
            private readonly ICurrentUserService _currentUser;

            public GetFolderMenuTreeQueryHandler(IUnitOfWork unitOfWork, ICurrentUserService currentUser)
            {
                _unitOfWork = unitOfWork;
                _currentUser = currentUser;
            }

            public async Task<Result<PaginatedList<WebFolderMenuItemDto>>> Handle(GetFolderMenuTreeQuery request, CancellationToken cancellationToken)
            {
                var folders = await _unitOfWork.WebReportsFolders.GetAllAsync();

                List<WebFolderMenuItemDto> menuItems = new();

                // Folders are handled one at a time, and each awaits its own authorized-report
                // lookup, so the number of repository calls grows with the folder count.
                foreach (var folder in folders)
                {
                    // count reports in folders
                    var reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId, folder.Id);

                    menuItems.Add(new WebFolderMenuItemDto()
                    {
                        Id = folder.Id,
                        ParentId = folder.ParentId,
                        Name = folder.Name,
                        ReportCount = reports.Count()
                    });
                }

                // Example with ShowEmptyFolders false: a folder with ParentId 0 and 0 reports is
                // kept, a folder with ParentId 4 and 0 reports is dropped, and any folder with 2
                // reports is kept.
                var result = menuItems
                    .Where(p => request.ShowEmptyFolders || p.ReportCount > 0 || p.ParentId == 0)
                    .Filter(request.Filters)
                    .Sort(request.Sort)
                    .Paginate(request.Page, request.PageSize);

                return new SuccessResult<PaginatedList<WebFolderMenuItemDto>>(result);
            }
        }
    }
}
