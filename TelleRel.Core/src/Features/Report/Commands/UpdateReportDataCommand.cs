/*
 * Saves a report's new data and records the outcome. The handler sends the wrapped
 * SaveReportDataCommand, then always sends UpdateReportDataStatusCommand with Succeeded or Faulted
 * depending on the save. The save's failure message is passed back only after the status has been
 * written.
 */
using MediatR;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Scheduler.Models;
using System;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public class UpdateReportDataCommand : IRequest<Result<bool>>
    {
        /// <summary>
        /// The complete save command is sent as it is, and its ReportId also identifies the report
        /// whose status is updated.
        /// </summary>
        public SaveReportDataCommand Data { get; set; }

        internal class UpdateReportDataCommandHandler : IRequestHandler<UpdateReportDataCommand, Result<bool>>
        {
            private readonly IMediator _mediator;

            public UpdateReportDataCommandHandler(IMediator mediator)
            {
                _mediator = mediator;
            }

            /// <summary>
            /// The save reports failure through its result instead of throwing, so the status
            /// update runs whether or not the save worked.
            /// </summary>
            public async Task<Result<bool>> Handle(UpdateReportDataCommand request, CancellationToken cancellationToken)
            {
                try
                {
                    // Save new data to snapshot
                    var snapshotResult = await _mediator.Send(request.Data, cancellationToken);

                    // Update web report data update status
                    await _mediator.Send(new UpdateReportDataStatusCommand
                    {
                        Id = request.Data.ReportId,
                        JobStatus = snapshotResult.Succeeded ? JobStatusType.Succeeded : JobStatusType.Faulted
                    }, cancellationToken);


                    // The result of the status update is not checked. Only the save's outcome
                    // decides what is returned.
                    if (!snapshotResult.Succeeded)
                        return new ErrorResult<bool>(snapshotResult.Message);

                    return new SuccessResult<bool>(true);
                }
                catch (Exception e)
                {
                    // An exception thrown while sending either command becomes an ErrorResult. If
                    // the status command throws, the report's status is left as it was.
                    return new ErrorResult<bool>(e.Message);
                }
            }
        }
    }
}
