/*
 * Loads a report with three service calls, for info, filters and data, and refuses a report whose
 * status text reads as Creating. Filters supplied by the caller replace the server's filters.
 * Columns supplied by the caller rewrite the report template in place, either as table columns or
 * as pivot rows, columns and data fields. On success it dispatches FetchReportInfoSuccessAction
 * with the info, one page of data and the filters used. Every exception, including cancellation
 * after the timeout, is logged and dispatched as FetchReportInfoFailureAction carrying its
 * message.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public class FetchReportInfoEffect : Effect<FetchReportInfoAction>
    {
        private readonly ILogger<FetchReportInfoEffect> _logger;
        private readonly IWebReportService _webReportService;
        private readonly INavLocalizer _localizer;

        #region Con

        public FetchReportInfoEffect(
            ILogger<FetchReportInfoEffect> logger,
            IWebReportService webReportService,
            INavLocalizer localizer)
        {
            _logger = logger;
            _webReportService = webReportService;
            _localizer = localizer;
        }

        #endregion

        public override async Task HandleAsync(FetchReportInfoAction action, IDispatcher dispatcher)
        {
            try
            {
                // The 100-second token is passed to the info call and the data call, but not to
                // the filter call. `using var` disposes the source when the method exits.
                using var cts = new CancellationTokenSource();
                cts.CancelAfter(TimeSpan.FromSeconds(100));

                var reportInfoResult = await _webReportService
                    .GetWebReportInfoAsync(action.ReportId, cts.Token);

                if (!reportInfoResult.Succeeded)
                    throw new Exception(reportInfoResult.Message);

                // The status arrives as display text and is matched against localized strings, so
                // the check depends on the current translations.
                if (GetDataStatusType(reportInfoResult.Data.DataStatusType) == DataStatusType.Creating)
                    throw new Exception(_localizer["Report.Errors.NotCreatedYet"]);

                var reportFilterResult = await _webReportService.GetWebReportFilterAsync(action.ReportId);
                if (!reportFilterResult.Succeeded)
                    throw new Exception(reportFilterResult.Message);

                // Chart, PivotTable and Dashboard reports always request all data, whatever the
                // caller passed. This mutates the action object itself.
                switch (reportInfoResult.Data.Type)
                {
                    case NavObjectType.Chart:
                    case NavObjectType.PivotTable:
                    case NavObjectType.Dashboard:
                        action.ShowAllData = true;
                        break;
                }

                // Example: Filters = [] clears the server list and leaves it empty, so the data is
                // queried with no filters. Filters = null leaves the server list untouched.
                if (action.Filters != null)
                {
                    reportFilterResult.Data.Clear();
                    reportFilterResult.Data.AddRange(action.Filters);
                }

                // A null or empty column list leaves the template exactly as the server returned
                // it.
                if (action.Columns != null && action.Columns.Any())
                {
                    // For table templates, the column list is rebuilt from the caller's columns,
                    // copying FieldName, Caption, FieldType and Index.
                    if (reportInfoResult.Data.Template is NavTableBase template)
                    {
                        template.Columns.Clear();
                        foreach (var col in action.Columns)
                        {
                            template.Columns.Add(new NavTableColumn
                            {
                                FieldName = col.FieldName,
                                Caption = col.Caption,
                                FieldType = col.FieldType,
                                Index = col.Index
                            });
                        }
                    }

                    // This test reads Template.ObjectType, whereas the switch above reads
                    // Data.Type. The template must be a NavPivotTable or a NavPivotChart whose
                    // Source is a NavPivotTable. Any other shape throws InvalidCastException,
                    // which the catch below turns into a failure action.
                    if (reportInfoResult.Data.Template.ObjectType == NavObjectType.Chart ||
                        reportInfoResult.Data.Template.ObjectType == NavObjectType.PivotTable)
                    {
                        var pivotTemplate = reportInfoResult.Data.Template is NavPivotTable
                            ? (NavPivotTable)reportInfoResult.Data.Template
                            : (NavPivotTable)((NavPivotChart)reportInfoResult.Data.Template).Source;

                        pivotTemplate.Rows.Clear();
                        pivotTemplate.Columns.Clear();
                        pivotTemplate.DataFields.Clear();
                        // Each caller column is routed by its PivotFieldType. Example: a column of
                        // type Row becomes a NavPivotRow built from its name and caption. A column
                        // of any type other than Row, Column or DataField is dropped from the
                        // pivot.
                        foreach (var field in action.Columns)
                        {
                            if (field.PivotFieldType == PivotFieldType.Row)
                                pivotTemplate.Rows.Add(new NavPivotRow
                                    {Name = field.FieldName, Caption = field.Caption});

                            if (field.PivotFieldType == PivotFieldType.Column)
                                pivotTemplate.Columns.Add(new NavPivotColumn
                                {
                                    FieldName = field.FieldName,
                                    Caption = field.Caption,
                                    FieldType = field.FieldType,
                                    Index = field.Index
                                });

                            if (field.PivotFieldType == PivotFieldType.DataField)
                                pivotTemplate.DataFields.Add(new NavDataField
                                    {FieldName = field.FieldName, Caption = field.Caption});
                        }
                    }
                }

                // The rewritten template is not sent here; it reaches state only inside
                // reportInfoResult.Data. The query uses the possibly replaced filter list, the
                // caller's Orders and the possibly forced ShowAllData.
                var reportDataResult = await _webReportService.GetWebReportDataAsync(
                    action.ReportId,
                    action.CurrentPage,
                    action.PageSize,
                    action.ShowAllData,
                    reportFilterResult.Data,
                    action.Orders,
                    cts.Token);

                if (!reportDataResult.Succeeded)
                    throw new Exception(reportDataResult.Message);

                dispatcher.Dispatch(new FetchReportInfoSuccessAction(
                    reportInfoResult.Data,
                    reportDataResult.Data,
                    reportFilterResult.Data));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchReportInfoFailureAction(e.Message));
            }
        }

        /// <summary>
        /// Compares the text against five localized status strings in a fixed order, and the first
        /// match wins. Example: text equal to the localized Report.DataStatus.Updated string gives
        /// Updated. Text that matches none of them, including null, gives None.
        /// </summary>
        private DataStatusType GetDataStatusType(string name)
        {
            if (name == _localizer["Report.DataStatus.Creating"])
            {
                return DataStatusType.Creating;
            }

            if (name == _localizer["Report.DataStatus.NotCreated"])
            {
                return DataStatusType.NotCreated;
            }

            if (name == _localizer["Report.DataStatus.Updating"])
            {
                return DataStatusType.Updating;
            }

            if (name == _localizer["Report.DataStatus.NotUpdated"])
            {
                return DataStatusType.NotUpdated;
            }

            if (name == _localizer["Report.DataStatus.Updated"])
            {
                return DataStatusType.Updated;
            }

            return DataStatusType.None;
        }
    }
}
