using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using NavigatorLib;
using NavigatorLibInternal;
using NavSmartLib.Helper;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.HttpClients.Services;
using NavSmartLib.Shared.Models.Commands.Auth;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;

namespace NavSmartLib.WebReportWizard
{
    /// <summary>A report of the workbook (a row of QDM_XLSMART) offered for web publishing.</summary>
    public class WizardReportItem
    {
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        public string SheetName { get; set; }
        public NavObjectType ObjectType { get; set; }
    }

    /// <summary>The reports of a workbook offered for web publishing.</summary>
    public class WizardReportContainer
    {
        public int WorkbookId { get; set; }
        public List<WizardReportItem> Items { get; } = new List<WizardReportItem>();
    }

    /// <summary>
    /// The web portal's API at the settings' address (http(s)://Address:Port), signed in as the
    /// add-in's user: whether it answers, its folders and reports, publishing a workbook's report
    /// and deleting a web report.
    /// </summary>
    public class WizardReportHelper : IDisposable
    {
        private readonly HttpClient _httpClient = new HttpClient();
        private readonly NavClient _client;

        public WizardReportHelper()
        {
            _client = new NavClient(_httpClient, string.Format("{0}://{1}:{2}", AppGlobal.appDBInfo.IsHttps ? "https" : "http", AppGlobal.appDBInfo.Address, AppGlobal.appDBInfo.Port));
        }

        /// <summary>Whether the portal answers its health check.</summary>
        public bool CheckService()
        {
            try
            {
                return AsyncHelper.RunSync(() => _client.GetAsync<bool>("api/Health")).Succeeded;
            }
            catch (Exception ex)
            {
                logUtil.Error(typeof(WizardReportHelper), "CheckService", ex);
                return false;
            }
        }

        /// <summary>The reports of the workbook (pivots and crosstabs as pivot tables, the others as query tables); null when they cannot be read.</summary>
        public WizardReportContainer GetReportContainer(int workbookId)
        {
            DataTable reports = new ModelExecHelper().listWorkbookReports(workbookId);
            if (reports == null)
            {
                return null;
            }

            var container = new WizardReportContainer { WorkbookId = workbookId };
            foreach (DataRow row in reports.Rows)
            {
                var report = new Report(row);
                container.Items.Add(new WizardReportItem
                {
                    ReportId = report.reportId,
                    ReportName = report.reportName,
                    SheetName = report.sheetName,
                    ObjectType = report.reportType == (int)ResultTypeOptions.PIVOT || report.reportType == (int)ResultTypeOptions.CROSSTAB ? NavObjectType.PivotTable : NavObjectType.QueryTable
                });
            }
            return container;
        }

        /// <summary>Signs in to the portal as the add-in's user, once.</summary>
        private Result<bool> signIn()
        {
            if (_client.AuthenticationToken != null)
            {
                return new SuccessResult<bool>(true);
            }

            var session = (NaviSessionInfo)NaviWebUtils.GetSessionInfo();
            var token = AsyncHelper.RunSync(() => new AuthenticationService(_client).GetAccessTokenAsync(new GenerateTokenCommand
            {
                Username = session?.UserName,
                Password = session?.Password,
                Companies = (AppGlobal.ErpInfo as ErpInfoDorlevel)?.AllowedDbNames.ToArray(),
                Language = session?.Language
            }));
            if (!token.Succeeded)
            {
                return new ErrorResult<bool>(token.Message);
            }
            _client.AuthenticationToken = token.Data.AccessToken;
            return new SuccessResult<bool>(true);
        }

        /// <summary>The portal's report folders.</summary>
        public Result<List<WebFolderMenuItemDto>> GetFolders()
        {
            var signedIn = signIn();
            if (!signedIn.Succeeded)
            {
                return new ErrorResult<List<WebFolderMenuItemDto>>(signedIn.Message);
            }
            var folders = AsyncHelper.RunSync(() => new WebFolderService(_client).GetWebFolderMenuItemsAsync(true));
            return folders.Succeeded ? new SuccessResult<List<WebFolderMenuItemDto>>(folders.Data.Items) : new ErrorResult<List<WebFolderMenuItemDto>>(folders.Message);
        }

        /// <summary>The web reports the user may see, folder by folder.</summary>
        public Result<List<WebReportBrowserDto>> GetWebReports()
        {
            var folders = GetFolders();
            if (!folders.Succeeded)
            {
                return new ErrorResult<List<WebReportBrowserDto>>(folders.Message);
            }
            var list = new List<WebReportBrowserDto>();
            foreach (var folder in folders.Data)
            {
                var reports = AsyncHelper.RunSync(() => new WebFolderService(_client).GetWebReportsAsync(folder.Id));
                if (!reports.Succeeded)
                {
                    return new ErrorResult<List<WebReportBrowserDto>>(reports.Message);
                }
                list.AddRange(reports.Data.Reports.Items);
            }
            return new SuccessResult<List<WebReportBrowserDto>>(list);
        }

        /// <summary>Publishes the report of the workbook in the folder under the name: a web report of that workbook whose template names the report and its sheet; its id.</summary>
        public Result<int> PublishReport(int workbookId, WizardReportItem item, int folderId, string name)
        {
            var signedIn = signIn();
            if (!signedIn.Succeeded)
            {
                return new ErrorResult<int>(signedIn.Message);
            }
            NavObjectTemplateBase template = item.ObjectType == NavObjectType.PivotTable
                ? new NavPivotTable { ReportId = item.ReportId }
                : (NavObjectTemplateBase)new NavQueryTable { ReportId = item.ReportId };
            template.WorksheetName = item.SheetName;
            template.ReportName = item.ReportName;
            // The portal's create command also takes who may see the report (the publisher, when none) and its refresh tasks.
            // A refusal comes back without an id (its data null).
            var created = AsyncHelper.RunSync(() => _client.PostAsync<int?>("api/WebReports", new
            {
                FolderId = folderId, Name = name, Template = template.ToJson(), Type = item.ObjectType.ToString(), WorkbookId = workbookId,
                Authorities = new AuthorityItemDto[0], ScheduledTasks = new WebReportTaskRequestDto[0]
            }));
            return created.Succeeded ? new SuccessResult<int>(created.Data.Value) : (Result<int>)new ErrorResult<int>(created.Message);
        }

        /// <summary>Deletes the web report.</summary>
        public Result<bool> DeleteWebReport(int reportId)
        {
            var signedIn = signIn();
            if (!signedIn.Succeeded)
            {
                return signedIn;
            }
            var deleted = AsyncHelper.RunSync(() => _client.DeleteAsync<bool?>($"api/WebReports/{reportId}"));
            return deleted.Succeeded ? new SuccessResult<bool>(true) : (Result<bool>)new ErrorResult<bool>(deleted.Message);
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
