/*
 * Quartz job that rebuilds a report's data and caches it. It reads a report id from the job data
 * and loads the web report. It then builds a DataTable from the workbook backup or from a stored
 * report query, chosen by the template's object type and runtime class. Formula tables go through
 * an ERP-specific calculator backed by a bridge login. The table goes to the snapshot service, and
 * only on success are the refresh date and any template JSON rewritten by the helpers committed.
 * The inherited cancellation token, set at the start of Execute, is checked by the helpers and
 * passed to the calculators.
 */
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.DataAccess.Entities;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.ErpRestModels.Dorlevel;
using NavSmartLib.Shared.Models.ErpRestModels.Tiger;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Configuration;
using MiriTec.Shared.ExcelFunctions;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using Quartz;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Core.Scheduler.Jobs
{
  /// <summary>
  /// Quartz will not start this job detail again while a previous run of it is still executing.
  /// </summary>
  [DisallowConcurrentExecution]
  public class ExcelReportDataRefreshJob : Cancelable, IJob
  {
    /// <summary>
    /// Shared by every helper, which edit report.TemplateJson in place. Those edits persist only
    /// through the Commit or Rollback at the end of Execute.
    /// </summary>
    private readonly IUnitOfWork _uow;
    private readonly ISnapshotService _snapshotService;
    private readonly INavigatorConfiguration _navConfig;
    private readonly ILogger<ExcelReportDataRefreshJob> _logger;
    private readonly IBridgeServiceClient _bridgeServiceClient;

    public ExcelReportDataRefreshJob(IUnitOfWork uow, IBridgeServiceClient bridgeServiceClient, ISnapshotService snapshotService, INavigatorConfiguration navConfig, ILogger<ExcelReportDataRefreshJob> logger)
    {
      _bridgeServiceClient = bridgeServiceClient;
      _uow = uow;
      _snapshotService = snapshotService;
      _navConfig = navConfig;
      _logger = logger;
    }
    
    public async Task Execute(IJobExecutionContext context)
    {
      var jobKey = context.JobDetail.Key.Name;
      var jobDataMap = context.JobDetail.JobDataMap;
      // Stored in the inherited field so that CheckCancelation and the formula calculators see the
      // trigger's cancellation.
      cancellationToken = context.CancellationToken;
      try
      {
        _logger.LogInformation($"The job({jobKey}) execution has started.");

        // Check if job detail data module can be parsed
        if (jobDataMap == null || !jobDataMap.Keys.Any(f => f.Equals("JobDataReportId")))
        {
          throw new JobExecutionException("Job data could not be found. JobKey: " + jobKey);
        }

        // Parse job data map for report parameters
        int reportId = jobDataMap.GetInt("JobDataReportId");
        var report = await _uow.WebReports.FindByIdAsync(reportId);
        if (report == null)
        {
          throw new JobExecutionException($"Report could not be found. ReportId: {reportId}");
        }
        if (!report.WorkbookId.HasValue)
        {
          throw new JobExecutionException($"WorkbookId has no value.");
        }
        // Checked for every object type, including pivot and query-table templates.
        if (string.IsNullOrWhiteSpace(report.Template.WorksheetName))
        {
          throw new JobExecutionException($"WorksheetName has no value.");
        }

        // Stays null when a chart's source is neither NavTable nor NavPivotTable, or when a pivot
        // or query template has no ReportId. A null table is then passed to the snapshot service
        // as is.
        DataTable dataTable = null;
        switch (report.Template.ObjectType)
        {
          case NavObjectType.Table:
            dataTable = await GetTableObjectDataSourceAsync(report);
            break;
          case NavObjectType.Chart:
          case NavObjectType.Image:
            // Chart and Image templates are both cast to NavChartBase. Any other class raises
            // InvalidCastException, which the outer catch rewraps.
            var chartTemplate = (NavChartBase)report.Template;
            dataTable =
            chartTemplate.Source switch
            {
              NavTable tableTemplate => await GetTableObjectDataSourceAsync(report, tableTemplate),
              NavPivotTable pivotTemplate => await GetPivotObjectDataSourceAsync(report, pivotTemplate),
              _ => null
            };
            break;
          case NavObjectType.PivotTable:
          case NavObjectType.QueryTable:
            // The runtime template class picks the path, not the object type: a PivotTable-typed
            // report holding a NavQueryTable takes the query branch.
            switch (report.Template)
            {
              case NavPivotTable pivotTemplate:
                dataTable = await GetPivotObjectDataSourceAsync(report, pivotTemplate);
                break;
              case NavQueryTable queryTableTemplate:
                // Column definitions are loaded before the query runs, so the template's columns
                // can be rebuilt to match the result set.
                var reportColumns = (queryTableTemplate.ReportId == null ? null : await _uow.ExcelReports.GetColumnsAsync(queryTableTemplate.ReportId.Value));
                dataTable = await GetReportDataSourceAsync(queryTableTemplate.ReportId);
                if (reportColumns != null)
                {
                  queryTableTemplate.Columns = new System.Collections.Generic.List<NavTableColumn>();
                  foreach (var reportColumn in reportColumns)
                  {
                    // Brackets are removed and spaces trimmed: " [Total] " becomes "Total", which
                    // must then equal a result column name exactly, case-sensitively.
                    var reportColumnName = reportColumn.Name.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                    var dataColumn = dataTable.Columns.Cast<DataColumn>().FirstOrDefault(p => p.ColumnName == reportColumnName);
                    // Report columns with no matching result column are dropped. The kept columns
                    // follow report order and take their type name from the returned data.
                    if (dataColumn == null) continue;

                    queryTableTemplate.Columns.Add(new NavTableColumn()
                    {
                      FieldType = dataColumn.DataType.FullName,
                      FieldName = dataColumn.ColumnName,
                      Caption = dataColumn.ColumnName
                    });
                  }

                  // The new column list replaces the old one, and only the serialized TemplateJson
                  // carries it to the database.
                  report.TemplateJson = queryTableTemplate.ToJson();
                }
                break;
            }
            break;
          default:
            // Caught below and rewrapped as a non-refiring JobExecutionException.
            throw new ArgumentOutOfRangeException("ObjectType");
        }

        // Update business cache
        _logger.LogInformation($"Job({jobKey}) - Data caching has started.");
        // The key is per report, for example report 42 gives LMN_SNAPSHOT_42.
        Result<bool> result = await _snapshotService.SetAsync($"LMN_SNAPSHOT_{report.Id}", dataTable, context.CancellationToken);
        // On failure the pending report changes are rolled back and the job still ends normally,
        // without throwing.
        if (result.Succeeded)
        {
          report.DataUpdateDate = DateTime.Now;
          await _uow.WebReports.UpdateAsync(report);
          _uow.Commit();

          _logger.LogInformation($"Job({jobKey}) - Data caching has completed successfully.");
        }
        else
        {
          _uow.Rollback();

          _logger.LogInformation($"Job({jobKey}) - Data caching has completed with error!");
        }
        _logger.LogInformation($"The job({jobKey}) execution has completed.");
      }
      catch (Exception e)
      {
        // Rollback discards the pending report edits. The rethrow has refire set to false, so
        // Quartz does not rerun the job immediately.
        _uow.Rollback();

        _logger.LogInformation($"The job({jobKey}) execution has interrupted by error.");
        _logger.LogError(e, e.Message);

        throw new JobExecutionException(e.Message, e, false);
      }
    }

    /// <summary>
    /// A pivot without a Source runs its stored report query. A pivot with a NavTable Source reads
    /// that table from the workbook, which also rewrites the pivot's Source in TemplateJson.
    /// </summary>
    private async Task<DataTable> GetPivotObjectDataSourceAsync(DORRANORWebReport report, NavPivotTable pivotTemplate)
    {
      return pivotTemplate.Source == null
        ? await GetReportDataSourceAsync(pivotTemplate.ReportId)
        : await GetTableObjectDataSourceAsync(report, pivotTemplate.Source);
    }

    /// <summary>
    /// With sourceTemplate null, the report's own template must be a NavTable. Otherwise
    /// sourceTemplate is the nested source of a chart or pivot. Either way the sheet content comes
    /// from the workbook backup's file bytes.
    /// </summary>
    private async Task<DataTable> GetTableObjectDataSourceAsync(DORRANORWebReport report, NavTable sourceTemplate = null)
    {
      // Runs before any backup load or ERP login, so a cancelled run stops without side effects.
      CheckCancelation();

      NavTable template = (sourceTemplate ?? (NavTable)report.Template);
      var backup = await _uow.Backups.FindByWorkbookIdAsync(report.WorkbookId.Value, true);
      if (backup == null)
      {
        throw new JobExecutionException($"Excel backup could not be found. WorkbookId: {report.WorkbookId.Value}");
      }

      NavTable tableTemplate;
      // Formula tables are read through an ERP-specific calculator that needs a bridge session.
      // Tables without formulas are read straight from the file.
      if (template.HasFormula)
      {
        IFormulaCalculator formulaCalculator;
        Result<BridgeLoginResponse> response;
        
        switch (_navConfig.ErpType)
        {
          case ErpType.Tiger:
          {
            var settings = _navConfig.TigerRestSettings;
            // Missing settings or an empty username stop the job before any login attempt.
            if (settings == null || string.IsNullOrWhiteSpace(settings.Username)) throw new JobExecutionException("NavSmartConfig.exe üzerinden ERP servis ayarlarını kontrol ediniz.");
            response = await _bridgeServiceClient.LoginAsync(new BridgeLoginRequest
            {
              Username = settings.Username,
              Password = settings.Password,
              Language = "TRTR",
              Platform = "api"
            });
            if (!response.Succeeded) throw new JobExecutionException(response.Message);
            // The calculator receives the login's session and bridge instance, the backup file
            // bytes and the job's cancellation token.
            formulaCalculator = new TigerFormulaCalculator(_uow, _bridgeServiceClient, response.Data.SessionId, response.Data.BridgeInstance, backup.FileData, cancellationToken);
            break;
          }
          case ErpType.Dorlevel:
          {
            var settings = _navConfig.DorlevelRestSettings;
            if (settings == null || string.IsNullOrWhiteSpace(settings.Username)) throw new JobExecutionException("NavSmartConfig.exe üzerinden ERP servis ayarlarını kontrol ediniz.");
            response = await _bridgeServiceClient.LoginAsync(new BridgeDorlevelLoginRequest
            {
              Username = settings.Username,
              Password = settings.Password,
              Companies = new [] { settings.DatabaseName },
              Language = "TRTR",
              Platform = "api"
            });
            if (!response.Succeeded) throw new JobExecutionException(response.Message);
            formulaCalculator = new DorlevelFormulaCalculator(_uow, _bridgeServiceClient, response.Data.SessionId, response.Data.BridgeInstance, backup.FileData, cancellationToken);
            break;
          }
          // Any other ERP type fails before login, so no session is left open.
          default: throw new JobExecutionException("NavSmartConfig.exe üzerinden ayarların kaydedilmesi gerekmektedir.");
        }
        
        // Disposes the calculator and closes the bridge session whether or not GetTableTemplate throws.
        try
        {
          using (formulaCalculator)
          tableTemplate = formulaCalculator.GetTableTemplate(template.WorksheetName, template.ReportName, true);
        }
        finally
        {
          // Runs after the calculator is disposed, and uses the user id from the login response.
          await _bridgeServiceClient.LogoutAsync(new BridgeLogoutRequest { UserId = response.Data.UserId, Platform = "api" });
        }
      }
      else
      {
        // The same table read without ERP, on the file bytes alone.
        using (var excelHelper = new OfficeApiHelper(backup.FileData))
          tableTemplate = excelHelper.GetTableTemplate(template.WorksheetName, template.ReportName, true);
      }

      if (tableTemplate == null)
      {
        throw new JobExecutionException($"Table template could not be found. WorksheetName: [{template.WorksheetName}] ReportName: [{template.ReportName}]");
      }

      // Rows are copied into the DataTable first and then cleared, so the saved template JSON
      // keeps only the structure.
      var dataTable = GenerateDataTable(tableTemplate);
      tableTemplate.Rows = null;
      // A top-level table replaces TemplateJson directly. A nested source is written into its
      // NavChart or NavPivotTable parent. Other parent classes leave TemplateJson unchanged.
      if (sourceTemplate == null)
        report.TemplateJson = tableTemplate.ToJson();
      else
      {
        switch (report.Template)
        {
          case NavChart chartTemplate:
            chartTemplate.Source = tableTemplate;
            report.TemplateJson = chartTemplate.ToJson();
            break;
          case NavPivotTable pivotTemplate:
            pivotTemplate.Source = tableTemplate;
            report.TemplateJson = pivotTemplate.ToJson();
            break;
        }
      }

      return dataTable;
    }

    /// <summary>
    /// Columns follow template order. Only non-null cells are set, so empty cells stay DBNull. A
    /// cell whose FieldName has no column makes the DataRow indexer throw ArgumentException.
    /// </summary>
    private DataTable GenerateDataTable(NavTable template)
    {
      var dataTable = new DataTable();
      // create the columns
      foreach (var column in template.Columns)
      {
        // The warning is only logged; the column is then given the string type, so its values are
        // stored as text.
        if (string.IsNullOrWhiteSpace(column.FieldType))
        {
          _logger.LogWarning($"Column field type is null. WorksheetName: {template.WorksheetName} ReportName: {template.ReportName} Column: {column.FieldName}");
        }
        // Type.GetType returns null for a name it cannot resolve, so such a column also falls back
        // to string; "System.Decimal" resolves normally.
        var columnType = string.IsNullOrWhiteSpace(column.FieldType) ? null : Type.GetType(column.FieldType);
        dataTable.Columns.Add(new DataColumn(column.FieldName, columnType ?? typeof(string)));
      }
      // fill the rows
      foreach (var row in template.Rows)
      {
        // Checked per row, so a large sheet can be abandoned partway through the copy.
        CheckCancelation();

        var dataRow = dataTable.NewRow();
        // retrieve excel row cells
        foreach (var cell in row.Cells.Where(f => f.Value != null))
        {
          dataRow[cell.FieldName] = cell.Value;
        }
        dataTable.Rows.Add(dataRow);
      }

      return dataTable;
    }

    /// <summary>
    /// A null id gives a null table, and an unknown id throws NotFoundException. The optional
    /// stored procedure runs before the query whose result is returned.
    /// </summary>
    private async Task<DataTable> GetReportDataSourceAsync(int? reportId)
    {
      if (!reportId.HasValue) return null;

      // retrieve the stored procedure params
      var excelReport = await _uow.ExcelReports.FindByIdAsync(reportId.Value);
      if (excelReport == null)
      {
        throw new NotFoundException($"The excel report could not be found. ReportId: {reportId}");
      }

      // execute the stored procedure
      if (!string.IsNullOrWhiteSpace(excelReport.StoredProcedureName))
      {
        await _uow.NavigatorRepository.ExecuteStoredProcedureAsync(excelReport.StoredProcedureName, excelReport.StoredProcedureParameters);
      }

      if (excelReport.ModelType == ModelType.Viewer)
      {
        var reportViewer = _uow.ReportViewer.FindByKey(excelReport.ModelName);
        excelReport.ModelName = reportViewer.ViewName;
      }

      // execute the query and return table
      return await _uow.NavigatorRepository.ExecuteQueryAsync(excelReport.Query);
    }
  }
}
