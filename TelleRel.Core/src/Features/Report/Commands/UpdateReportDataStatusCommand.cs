/*
 * Maps a scheduler job status onto a web report's stored data status and saves it. The handler
 * loads the report by id, then picks a DataStatusType. Running and failed states check whether the
 * report's snapshot table already exists: running states become Updating or Creating, and failed
 * states become UpdateError or CreateError. Finished states become Updated. The chosen value is
 * stored as an int, and the report is updated and committed through the unit of work.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Localization;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Scheduler.Models;
using TelleRel.Core.Services;

namespace TelleRel.Core.Features.Report.Commands;

public class UpdateReportDataStatusCommand : IRequest<Unit>
{
	public int Id { get; set; }
	public JobStatusType JobStatus { get; set; }

	internal class UpdateReportDataStatusCommandHandler : IRequestHandler<UpdateReportDataStatusCommand, Unit>
	{
		private readonly IUnitOfWork _uow;
		private readonly ISnapshotService _snapshotService;
		private readonly INavLocalizer _localizer;

		public UpdateReportDataStatusCommandHandler(IUnitOfWork uow, ISnapshotService snapshotService, INavLocalizer localizer)
		{
			_uow = uow;
			_snapshotService = snapshotService;
			_localizer = localizer;
		}

		public async Task<Unit> Handle(UpdateReportDataStatusCommand request, CancellationToken cancellationToken)
		{
			NavSmartLib.Shared.DataAccess.Entities.QDMWebReport? report = await _uow.WebReports.FindByIdAsync(request.Id);
			if (report is null)
			{
				// A missing report throws before any status is computed, with the localized
				// message formatted with the requested id.
				throw new AppException(string.Format(_localizer["WebReport.NotFound"], request.Id));
			}

			DataStatusType dataStatus;
			switch (request.JobStatus)
			{
				case JobStatusType.Starting:
				case JobStatusType.Processing:
				{
					// The table name is the report id after a fixed prefix, so id 42 gives
					// LMN_SNAPSHOT_42. An existing table makes the run count as an update rather
					// than a first creation.
					string tableName = string.Format("LMN_SNAPSHOT_{0}", request.Id);
					dataStatus = (await _snapshotService.IsTableExistsAsync(tableName, cancellationToken)) ? DataStatusType.Updating : DataStatusType.Creating;
					break;
				}
				case JobStatusType.Completed:
				case JobStatusType.Succeeded:
					dataStatus = DataStatusType.Updated;
					break;
				case JobStatusType.CompletedWithError:
				case JobStatusType.Canceled:
				case JobStatusType.Failed:
				case JobStatusType.Faulted:
				{
					string tableName = string.Format("LMN_SNAPSHOT_{0}", request.Id);
					dataStatus = (await _snapshotService.IsTableExistsAsync(tableName, cancellationToken)) ? DataStatusType.UpdateError : DataStatusType.CreateError;
					break;
				}
				default:
					// Any other status, including Undefined, throws and leaves the report
					// unchanged.
					throw new NotSupportedException();
			}

			report.DataStatus = (int)dataStatus;

			await _uow.WebReports.UpdateAsync(report);
			_uow.Commit();

			return Unit.Value;
		}
	}
}
