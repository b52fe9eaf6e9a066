using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Localization;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Features.Report.Queries;
using TelleRel.Core.Services;

namespace TelleRel.Core.Authorizers
{
    /// <summary>
    /// Lets a request on a report through for an admin, or for a user the report is authorized for
    /// (it is among the user's reports of its folder). A report that does not exist is left to the
    /// handler to report.
    /// </summary>
    public class CanAccessWebReportAuthorizer :
        IAuthorizer<GetWebReportInfoQuery>,
        IAuthorizer<GetWebReportDataQuery>,
        IAuthorizer<UpdateWebReportCommand>
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ICurrentUserService _currentUser;
        private readonly INavLocalizer _localizer;

        public CanAccessWebReportAuthorizer(IUnitOfWork unitOfWork, ICurrentUserService currentUser, INavLocalizer localizer)
        {
            _unitOfWork = unitOfWork;
            _currentUser = currentUser;
            _localizer = localizer;
        }

        public Task AuthorizeAsync(GetWebReportInfoQuery request, CancellationToken cancellationToken) => AuthorizeAsync(request.Id);

        public Task AuthorizeAsync(GetWebReportDataQuery request, CancellationToken cancellationToken) => AuthorizeAsync(request.Id);

        public Task AuthorizeAsync(UpdateWebReportCommand request, CancellationToken cancellationToken) => AuthorizeAsync(request.Id);

        private async Task AuthorizeAsync(int reportId)
        {
            if (_currentUser.IsAdmin) return;

            var report = await _unitOfWork.WebReports.FindByIdAsync(reportId);
            if (report == null) return;

            var reports = await _unitOfWork.WebReports.GetAllAuthorizedAsync(_currentUser.UserId, report.FolderId);
            if (!reports.Any(r => r.Id == reportId))
            {
                throw new ForbiddenException(string.Format(_localizer["Authorizer.NoReportAccess"], reportId));
            }
        }
    }
}
