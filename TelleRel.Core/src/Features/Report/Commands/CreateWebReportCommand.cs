/*
 * Creates a web report and everything attached to it in one unit of work. Validation first: the
 * folder must exist and the name must not already be taken. The report row is then inserted;
 * workbook reports also get one filter per add-in column. Next, a FullAccess right is granted to
 * each authority, with the owner added to the list. Each scheduled task is registered with the
 * scheduler and, when that succeeds, stored. After the commit, a workbook report gets a
 * WebReportCreated event so its first refresh runs.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using NavSmartLib.CronJob;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Features.Report.Events;
using TelleRel.Core.Features.ScheduledTask.Commands;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public class CreateWebReportCommand : IRequest<Result<int>>
    {
        public int FolderId { get; set; }
        public string Name { get; set; }
        public string Template { get; set; }
        public string? AdditionalInfo { get; set; }
        /// <summary>
        /// This is a string parsed into NavObjectType. A value that does not parse falls back to
        /// Custom.
        /// </summary>
        public string Type { get; set; }
        /// <summary>The add-in's workbook whose backup the report is refreshed from; none for an ERP report.</summary>
        public int? WorkbookId { get; set; }
        /// <summary>
        /// The list is replaced by a version that includes the current user and group before any
        /// permissions are granted.
        /// </summary>
        public List<AuthorityItemDto> Authorities { get; set; }
        public List<WebReportTaskRequestDto> ScheduledTasks { get; set; }

        /// <summary>
        /// The base class receives currentUser. It supplies _currentUser and
        /// AddReportOwnerToAuthority, both used in Handle.
        /// </summary>
        public class CreateWebReportCommandHandler : WebReportAuthorityHandlerBase, IRequestHandler<CreateWebReportCommand, Result<int>>
        {
            private readonly ILogger<CreateWebReportCommandHandler> _logger;
            private readonly IMediator _mediator;
            private readonly IUnitOfWork _uow;
            private readonly ISchedulerManager _schedulerManager;
            private readonly INavLocalizer _localizer;

            public CreateWebReportCommandHandler(
                ILogger<CreateWebReportCommandHandler> logger,
                INavLocalizer localizer,
                IMediator mediator,
                IUnitOfWork uow,
                ISchedulerManager schedulerManager,
                ICurrentUserService currentUser) : base(currentUser)
            {
                _logger = logger;
                _mediator = mediator;
                _schedulerManager = schedulerManager;
                _localizer = localizer;
                _uow = uow;
            }

            public async Task<Result<int>> Handle(CreateWebReportCommand request, CancellationToken cancellationToken)
            {
                // Both validations run before anything is written, so a missing folder or
                // duplicate name leaves the database untouched.
                var folder = await _uow.WebReportsFolders.FindByIdAsync(request.FolderId);
                if (folder == null)
                {
                    throw new AppException(_localizer["WebFolder.Errors.NoFolderFound"]);
                }

                var isReportNameExists = await _uow.WebReports.IsReportNameExistsAsync(request.Name, 0);
                if (isReportNameExists)
                {
                    throw new AppException(_localizer["WebReport.ReportNameExists"]);
                }

                // Whether WorkbookId is present decides the whole flavor of the report. With a
                // workbook the source is TemplateFile; without one it is TigerDataQueryEngineSQL,
                // the source CancelRunningJobsCommand checks for queue entries. Every new report
                // starts with the Outdated data status.
                var newReport = new QDMWebReport
                {
                    FolderId = request.FolderId,
                    Name = request.Name,
                    Published = true,
                    CreatedDate = DateTime.Now,
                    CreatedBy = _currentUser.UserId,
                    TemplateJson = request.Template,
                    AdditionalInfo = request.AdditionalInfo,
                    Type = (int)request.Type.ToEnum(NavObjectType.Custom),
                    Source = (int)(request.WorkbookId.HasValue ? ReportSourceType.TemplateFile : ReportSourceType.TigerDataQueryEngineSQL),
                    DataStatus = (int)WebReportUpdateStatus.Outdated,
                    WorkbookId = request.WorkbookId
                };
                // The same choice selects the refresh job class. That class is used for every
                // scheduled task below and for the WebReportCreated event.
                var jobType = request.WorkbookId.HasValue ? TaskJobType.ExcelDataRefresh : TaskJobType.TigerDataRefresh;

                // The returned id is the foreign key for the filters, rights, tasks and event that
                // follow.
                var insertedReportId = await _uow.WebReports.InsertAsync(newReport);

                // The add-in's fields of the report are the web report's filter fields.
                var excelReportId = (newReport.Template as NavQueryTable)?.ReportId ?? (newReport.Template as NavPivotTable)?.ReportId;
                // Filters are created only for a workbook report whose template is a NavQueryTable
                // or NavPivotTable carrying a ReportId. Any other template creates no filters.
                if (request.WorkbookId.HasValue && excelReportId.HasValue)
                {
                    foreach (var column in await _uow.ExcelReports.GetColumnsAsync(excelReportId.Value))
                    {
                        // Square brackets are removed and surrounding spaces trimmed. For example,
                        // "[Customer Name] " becomes "Customer Name", which is used as both Name
                        // and Caption.
                        var fieldName = column.Name.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                        await _uow.ExcelReports.InsertFilterAsync(new QDMXlSmartFilter { ReportId = insertedReportId, Name = fieldName, Caption = fieldName });
                    }
                }

                // ✅ Add current user and group id to authorities
                request.Authorities = AddReportOwnerToAuthority(request.Authorities);

                foreach (var authority in request.Authorities)
                {
                    // A type that does not parse becomes UnDefine and takes the else branch below,
                    // so its id is looked up as a user.
                    var authorityType = authority.Type.ToEnum<AuthorityType>(AuthorityType.UnDefine);
                    if (authorityType == AuthorityType.Group)
                    {
                        var group = await _uow.Users.GetGroupByIdAsync(authority.Id);
                        if (group == null)
                        {
                            throw new AppException(string.Format(_localizer["Common.NoGroupFound"], authority.Id));
                        }
                        // Admin groups get no explicit right row, and the loop moves on without
                        // saving anything for them.
                        if (group.IsAdmin)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        var user = await _uow.Users.FindByIdAsync(authority.Id);
                        if (user == null)
                        {
                            throw new AppException(string.Format(_localizer["Common.NoUserFound"], authority.Id));
                        }
                    }


                    // An existing right record for this group or user is reused if there is one.
                    // Otherwise a new one is built whose LRTYP holds the authority type. Either
                    // way, a FullAccess detail for the new report is appended to it.
                    var permission = await _uow.UserPermissions.FindByGroupIdAsync(authority.Id, authorityType) ?? new NSRight { GroupId = authority.Id, LRTYP = (int)authorityType };
                    permission.Details.Add(new NSRightDetail() { ObjectRef = insertedReportId, RightType = (int)WebReportSecurityPermissionType.FullAccess });


                    await _uow.UserPermissions.SaveAsync(permission);
                }

                // A null task list is allowed and simply creates a report with no schedule.
                if (request.ScheduledTasks != null)
                {
                    foreach (var scheduledTask in request.ScheduledTasks)
                    {
                        // Every field of the request is passed to the cron builder. The switch
                        // below decides which of them are also stored on the task row.
                        var taskFrequency = scheduledTask.UpdateFrequency.ToEnum<TaskUpdateFrequencyType>(TaskUpdateFrequencyType.UnDefine);
                        // Build Cron Expression
                        var cronExpression = new CronJobExpressionBuilder()
                                                        .WithFrequencyType(taskFrequency)
                                                        .WithMonths(scheduledTask.SelectedMonths)
                                                        .WithDays(scheduledTask.SelectedDays)
                                                        .WithDay(scheduledTask.DayOfMonth)
                                                        .WithHour(scheduledTask.StartTime.Hour)
                                                        .WithMinute(scheduledTask.StartTime.Minute)
                                                        .WithIntervalType(scheduledTask.RecurringIntervalType.ToEnum<TaskRecurringIntervalType>(TaskRecurringIntervalType.UnDefine))
                                                        .WithInterval(scheduledTask.RecurringInterval)
                                                        .Build();

                        // Seconds are dropped from the start time. For example, 14:30:45 on the
                        // chosen day becomes 14:30:00.
                        var startTime = new DateTime(scheduledTask.StartTime.Year, scheduledTask.StartTime.Month, scheduledTask.StartTime.Day, scheduledTask.StartTime.Hour, scheduledTask.StartTime.Minute, 0);

                        // Save Job Info to Db
                        var newScheduledTask = new QDMWebReportTask
                        {
                            UpdateFrequencyType = (int)taskFrequency,
                            ReportId = insertedReportId,
                            StartTime = startTime,
                            CronExpression = cronExpression,
                            JobKey = Guid.NewGuid().ToString(),
                            JobClassType = (int)jobType,
                            CreatedDate = DateTime.Now,
                            CreatedBy = _currentUser.UserId,
                        };

                        // Only the fields that belong to the frequency are copied to the row.
                        // Daily and Weekly keep the days, Monthly keeps months and day of month,
                        // and RecurringInterval keeps the interval and its type. Any other
                        // frequency stores none of them.
                        switch (taskFrequency)
                        {
                            case TaskUpdateFrequencyType.Daily:
                            case TaskUpdateFrequencyType.Weekly:
                                {
                                    newScheduledTask.SelectedDays = string.Join(",", scheduledTask.SelectedDays);
                                    break;
                                }
                            case TaskUpdateFrequencyType.Monthly:
                                {
                                    newScheduledTask.SelectedMonths = string.Join(",", scheduledTask.SelectedMonths);
                                    newScheduledTask.DayOfMonth = scheduledTask.DayOfMonth;
                                    break;
                                }
                            case TaskUpdateFrequencyType.RecurringInterval:
                                {
                                    newScheduledTask.RecurringInterval = scheduledTask.RecurringInterval;
                                    newScheduledTask.RecurringIntervalType = (int)scheduledTask.RecurringIntervalType.ToEnum<TaskRecurringIntervalType>(TaskRecurringIntervalType.UnDefine);
                                    break;
                                }
                        }

                        // CancelRunningJobsCommand finds this report's running jobs by this key.
                        var jobData = new Dictionary<string, int>() { { "JobDataReportId", insertedReportId } };
                        // The job is registered with the scheduler, under the same JobKey the row
                        // stores, before the row is inserted.
                        var cronJob = await _mediator.Send(new CreateScheduledTaskCommand { JobKey = newScheduledTask.JobKey, JobClassType = newScheduledTask.JobClassType, JobData = jobData, CronExpression = cronExpression, StartTime = newScheduledTask.StartTime }, cancellationToken);

                        // A scheduling failure is only logged. That task's row is not saved, but
                        // the other tasks and the report itself are still created.
                        if (!cronJob.Succeeded)
                        {
                            _logger.LogWarning(cronJob.Message);
                            continue;
                        }

                        await _uow.WebReportTasks.InsertAsync(newScheduledTask);
                    }
                }

                // The report, filters, rights and task rows all become durable together here. Any
                // exception thrown earlier leaves them uncommitted.
                _uow.Commit();

                // A report of a workbook gets its first refresh after the commit, as UpdateWebReportCommand does.
                if (request.WorkbookId.HasValue)
                {
                    // The refresh gets its own new JobKey, separate from the keys of the scheduled
                    // tasks.
                    await _mediator.Publish(new WebReportCreated { ReportId = insertedReportId, JobKey = Guid.NewGuid().ToString(), JobClassType = (int)jobType }, cancellationToken);
                }
                // The caller gets the id of the new report.
                return new SuccessResult<int>(insertedReportId);
            }
        }
    }
}
