/*
 * Edits a web report's folder, name, template, extra info and type, then schedules a data refresh.
 * The handler checks that the report and the target folder exist and that the name passes the
 * duplicate check. It then copies the fields, the modifying user and the local time, and commits.
 * After that it publishes a WebReportCreated event with a fresh job key, choosing an Excel or
 * Tiger refresh job from the report's source.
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
using TelleRel.Core.Services;

namespace TelleRel.Core.Features.Report.Commands;

public class UpdateWebReportCommand : IRequest<Result<bool>>
{
	/// <summary>
	/// Id is never read from the JSON body, so it must be set separately before the command is
	/// sent.
	/// </summary>
	[JsonIgnore]
	public int Id { get; set; }
	public int FolderId { get; set; }
	public string? Name { get; set; }
	public string? Template { get; set; }
	public string? AdditionalInfo { get; set; }
	public string? Type { get; set; }

	public class UpdateWebReportCommandHandler : IRequestHandler<UpdateWebReportCommand, Result<bool>>
	{
		private readonly IMediator _mediator;
		private readonly IUnitOfWork _uow;
		private readonly INavLocalizer _localizer;
		private readonly ICurrentUserService _currentUser;

		public UpdateWebReportCommandHandler(IMediator mediator, IUnitOfWork uow, INavLocalizer localizer, ICurrentUserService currentUser)
		{
			_mediator = mediator;
			_uow = uow;
			_localizer = localizer;
			_currentUser = currentUser;
		}

		public async Task<Result<bool>> Handle(UpdateWebReportCommand request, CancellationToken cancellationToken)
		{
			NavSmartLib.Shared.DataAccess.Entities.QDMWebReport? report = await _uow.WebReports.FindByIdAsync(request.Id);
			if (report is null)
			{
				throw new AppException(string.Format(_localizer["WebReport.NotFound"], request.Id));
			}

			NavSmartLib.Shared.DataAccess.Entities.QDMWebReportsFolders? folder = await _uow.WebReportsFolders.FindByIdAsync(request.FolderId);
			if (folder is null)
			{
				throw new AppException(_localizer["WebFolder.Errors.NoFolderFound"]);
			}

			// The report's own id is passed with the name so the check can tell this report apart
			// from others.
			if (await _uow.WebReports.IsReportNameExistsAsync(request.Name!, report.Id))
			{
				throw new AppException(_localizer["WebReport.ReportNameExists"]);
			}

			report.FolderId = folder.Id;
			report.Name = request.Name;
			report.ModifiedDate = DateTime.Now;
			report.ModifiedBy = _currentUser.UserId;
			report.TemplateJson = request.Template;
			report.AdditionalInfo = request.AdditionalInfo;
			// The type text is converted to NavObjectType and stored as its int value.
			report.Type = (int)request.Type.ToEnum<NavObjectType>();

			await _uow.WebReports.UpdateAsync(report);
			_uow.Commit();

			// Any source other than Excel gets the Tiger refresh job.
			TaskJobType jobType = report.Source == (int)WebReportSource.Excel ? TaskJobType.ExcelDataRefresh : TaskJobType.TigerDataRefresh;
			// The event is published only after the commit, so the refresh sees the saved report;
			// each call gets a new Guid as its job key.
			await _mediator.Publish(new WebReportCreated { ReportId = request.Id, JobKey = Guid.NewGuid().ToString(), JobClassType = (int)jobType }, cancellationToken);

			return new SuccessResult<bool>(true);
		}
	}
}
