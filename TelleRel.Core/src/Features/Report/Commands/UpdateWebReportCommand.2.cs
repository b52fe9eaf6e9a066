/*
 * MediatR command that changes an existing web report's folder, name, template, additional info
 * and type, then announces the change. The handler checks, in order, that the report exists, that
 * the target folder exists and that the name isn't taken. The first check that fails throws an
 * AppException with a localized message. The handler then saves through the unit of work and
 * commits. Finally it publishes a WebReportCreated notification with a fresh GUID job key and a
 * refresh job type chosen from the report's source.
 */
using MediatR;
using Newtonsoft.Json;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.Report.Events;
using TelleRel.Core.Report.Models;
using TelleRel.Core.Services;
using System;
using System.Threading.Tasks;
using System.Threading;
using NavSmartLib.Shared.Models.WebService.Payload.Report;

namespace TelleRel.Core.Features.Report.Commands
{
    public class UpdateWebReportCommand : IRequest<Result<bool>>
    {
        /// <summary>
        /// Id is excluded from JSON serialization, so it has to be set in code rather than taken
        /// from a serialized body.
        /// </summary>
        [JsonIgnore]
        public int Id { get; set; }
        public int FolderId { get; set; }
        public string Name { get; set; }
        public string Template { get; set; }
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// A type name that the handler parses into NavObjectType.
        /// </summary>
        public string Type { get; set; }

        public class UpdateWebReportCommandHandler : IRequestHandler<UpdateWebReportCommand, Result<bool>>
        {
            private readonly IMediator _mediator;
            private readonly IUnitOfWork _uow;
            private readonly INavLocalizer _localizer;
            private readonly ICurrentUserService _currentUser;
            public UpdateWebReportCommandHandler(IMediator mediator,
                IUnitOfWork uow,
                INavLocalizer localizer,
                ICurrentUserService currentUser)
            {
                _mediator = mediator;
                _uow = uow;
                _localizer = localizer;
                _currentUser = currentUser;
            }

            public async Task<Result<bool>> Handle(UpdateWebReportCommand request, CancellationToken cancellationToken)
            {
                var report = await _uow.WebReports.FindByIdAsync(request.Id);
                if (report == null)
                {
                    throw new AppException($"{string.Format(_localizer["WebReport.NotFound"], request.Id)}");
                }
                var folder = await _uow.WebReportsFolders.FindByIdAsync(request.FolderId);
                if (folder == null)
                {
                    throw new AppException(_localizer["WebFolder.Errors.NoFolderFound"]);
                }
                // A name clash stops the update before anything on the report is changed.
                var isReportNameExists = await _uow.WebReports.IsReportNameExistsAsync(request.Name, report.Id);
                if (isReportNameExists)
                {
                    throw new AppException(_localizer["WebReport.ReportNameExists"]);
                }
                report.FolderId = folder.Id;
                report.Name = request.Name;
                // ModifiedDate is local server time, and ModifiedBy is the calling user's id.
                report.ModifiedDate = DateTime.Now;
                report.ModifiedBy = _currentUser.UserId;
                report.TemplateJson = request.Template;
                report.AdditionalInfo = request.AdditionalInfo;
                // e.g. "PivotTable" becomes NavObjectType.PivotTable, with Undefined passed as the
                // fallback for strings that don't parse.
                report.Type = (int)request.Type.ToEnum(NavObjectType.Undefined);
                await _uow.WebReports.UpdateAsync(report);
                // The commit comes before the notification, so whoever handles it sees the saved
                // changes.
                _uow.Commit();
                // Excel-sourced reports get the Excel refresh job type; every other source gets
                // the other refresh type.
                var jobType = report.Source == (int)WebReportSource.Excel ? (int)TaskJobType.ExcelDataRefresh : (int)TaskJobType.TigerDataRefresh;
                // A new GUID job key is made on every update; ReportId is the request id, which
                // equals report.Id once the lookup has succeeded.
                await _mediator.Publish(new WebReportCreated
                {
                    ReportId = request.Id,
                    JobKey = Guid.NewGuid().ToString(),
                    JobClassType = jobType
                }, cancellationToken);
                return new SuccessResult<bool>(true);
            }
        }
    }

}
