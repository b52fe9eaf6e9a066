/*
 * Lists the files of a source folder as report rows in a grid, lets the user pick a new model per
 * row, then for each ticked row with a new report name builds a Report, saves it through
 * updateReportTable, and passes it to excelHelper.StartFirmTransition with a target path in the
 * destination folder. The click handler casts the grid's DataSource back to the list that Load
 * bound, so Load must bind it first. For newly inserted rows it also writes WORKBOOKID back to
 * QDM_XLSMART. The last-inserted id fields carry that grouping from one row to the next.
 */
using DevExpress.Utils;
using NavSmartLib;
using NavSmartLib.Helper;
using NavSmartLib.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;

namespace NavSmartXLAddIn.TermTransition
{
    /// <summary>
    /// Term transition
    /// </summary>
    public partial class TermTransitionForm : XtraForm
    {
        private TermTransitionHelper termTransitionHelper;
        private DynamicModelHelper dynamicModelHelper;
        private ExcelHelper excelHelper;
        private ModelExecHelper execHelper;


        /// <summary>
        /// Id of the most recent row inserted by updateReportTable; it is the target ID of the
        /// WORKBOOKID update.
        /// </summary>
        private int lastInsertedId;

        /// <summary>
        /// Workbook id given to the first new row of a workbook group and reused for the following
        /// rows of that group. As a field it outlives a single click, unlike the local
        /// lastWordBookId.
        /// </summary>
        private int lastInsertedWorkBookId;

        /// <summary>
        /// Set true at the start of each click and cleared only when the user cancels the
        /// missing-model prompt.
        /// </summary>
        private bool startFirmTransition;

        public string ExcelSourceFolder { get; set; }

        public string ExcelDestinationFolder { get; set; }

        /// <summary>
        /// Stores both folders; Load reads files from the source and binds the grid only when the
        /// destination is non-empty.
        /// </summary>
        public TermTransitionForm(string sourceExcelFolder, string destinationFolder)
        {
            InitializeComponent();
            termTransitionHelper = new TermTransitionHelper();
            dynamicModelHelper = new DynamicModelHelper();
            excelHelper = new ExcelHelper();
            execHelper = new ModelExecHelper();
            ExcelDestinationFolder = destinationFolder;
            ExcelSourceFolder = sourceExcelFolder;

        }


        /// <summary> Form Load
        /// </summary>
        private void TermTransitionForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The finally block closes this wait form even when loading throws.
                SplashScreenManager.ShowForm(typeof(NavSmartLib.WaitForm1), true, true);
                LocalizationHelper.localizeForm(this);

                // Every file in the folder is passed on, with no extension filter here; a missing
                // folder throws and is logged by the catch.
                string[] excelList = Directory.GetFiles(ExcelSourceFolder);

                // With an empty destination the grid is left unbound and the button stays enabled.
                if (!string.IsNullOrEmpty(ExcelDestinationFolder))
                {
                    List<XlsmartViewModel> data = excelHelper.GetSelectedExcelInfo(excelList);
                    gridControlReportList.DataSource = data;
                    gridControlReportList.Refresh();

                    // With no rows there is nothing to transfer, so the start button is disabled.
                    if (data.Count == 0)
                    {
                        btnFirmTransition.Enabled = false;
                    }
                }
                

                
                
            }
            catch (Exception ex)
            {
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "btnSelectFolder", ex);
            }
            finally
            {
                SplashScreenManager.CloseForm();
            }
        }

        private void repositoryItemReportEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The dialog result is not checked: whatever selectedModel and selectedModelCaption
            // hold when it closes overwrite the focused row.
            ModelsForm mForm = new ModelsForm();
            mForm.ShowDialog();
            XlsmartViewModel item = (XlsmartViewModel)gridView1.GetRow(gridView1.FocusedRowHandle);
            item.NEWMODELNAME = mForm.selectedModel;
            item.NEWMODELCAPTION = mForm.selectedModelCaption;
            // Redraws the row so the new model name and caption show in the grid.
            gridView1.RefreshRow(gridView1.FocusedRowHandle);
        }

        private void btnFirmTransition_Click(object sender, EventArgs e)
        {
            try
            {
                SplashScreenManager.ShowForm(typeof(NavSmartLib.WaitForm1), true, true);
                startFirmTransition = true;
                string info = string.Empty;
                int lastWordBookId = 0;
                // Same list instance Load bound, so edits made in the grid are seen here.
                List<XlsmartViewModel> excelList = (List<XlsmartViewModel>)gridControlReportList.DataSource;

                // The three checks look at the list as a whole: one row may have a model while a
                // different row is ticked.
                List<XlsmartViewModel> newModelList = excelList.Where(x => x.NEWMODELNAME != null).ToList();
                if (newModelList.Count == 0) //Yeni Model Seçilmesini uyarı
                {
                    XtraMessageBox.Show(LocalizationHelper.localize("TermTransitionForm_FirmTransitionNewModelWarning"));
                    return;
                }

                bool selectAnyReport = excelList.Where(x => x.REPORTSTATUS == true).Any();
                if (!selectAnyReport) // Excelde FirmaGeçişi eklenmesini uyarı
                {
                    XtraMessageBox.Show(LocalizationHelper.localize("TermTransitionForm_FirmTransitionInfo"));
                    return;
                }

                // With rows lacking a model the user is asked to confirm; OK goes on, Cancel ends
                // the click with nothing written.
                bool searchNullModel = excelList.Where(x => x.NEWMODELNAME == null).Any(); // Model seçilmeyen excel uyarı

                if (searchNullModel)
                {
                    var result = XtraMessageBox.Show(LocalizationHelper.localize("TermTransitionForm_FirmTransitionWarning"), LocalizationHelper.localize("TermTransitionForm_Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel)
                    {
                        startFirmTransition = false;
                    }
                }



                if (startFirmTransition)
                {
                    // Models are loaded once and matched per row on both physical name and
                    // caption.
                    List<DynamicModelRec> modelList = dynamicModelHelper.getDynamicModels(true);
                    foreach (var item in excelList)
                    {
                        // A row is processed when Assigned() is true, it is ticked and it has a
                        // new report name.
                        if (item.Assigned() && item.REPORTSTATUS && item.NEWREPORTNAME != null)
                        {
                            // A null list or no match leaves dynamicModel null, giving offline
                            // false, an empty stored procedure and NP_FLG1 0 below.
                            DynamicModelRec dynamicModel = modelList?.FirstOrDefault(x => x.RPG_PHYSICAL_NAME == item.NEWMODELNAME && x.RPG_NAME == item.NEWMODELCAPTION);
                            FilterHelper fHelper = new FilterHelper();
                            // Used only for its Extension, e.g. folder "D:\Out", name "Sales" and
                            // ".xlsx" give "D:\Out\Sales.xlsx".
                            FileInfo fileInfo = new FileInfo(item.OLDMODELPATH);
                            // Fields of the new model, limited to the field names selected for
                            // this row's old workbook.
                            List<FieldRec> resultFields = fHelper.getFieldList(item.NEWMODELNAME, null, fHelper.getSelectedFieldNames(item.WORKBOOKID));
                            string destinationPath = string.Format("{0}\\{1}", ExcelDestinationFolder, item.NEWREPORTNAME + fileInfo.Extension);

                            Report report = new Report()
                            {
                                sheetName = item.SHEET,
                                columns = item.COLUMNS,
                                filter = item.FILTER,
                                workbookName = item.WORKBOOK,
                                modelName = item.NEWMODELNAME,
                                modelOffline = dynamicModel != null && dynamicModel.RPG_ISOFFLINE == 1 ? true : false,
                                modelType = item.MODELTYPE,
                                storedProc = dynamicModel==null ? string.Empty : dynamicModel.RPG_STOREDPROC,
                                NP_FLG1 =  dynamicModel == null ? 0 : dynamicModel.FLG1,
                                reportName = item.NEWREPORTNAME,
                                reportType = 0,
                                modelCaption = item.NEWMODELCAPTION,
                                databaseName = string.Empty,
                                lastUpdatedPcName = string.Empty,
                                pcName = Environment.MachineName,
                                created_by = AppGlobal.ErpInfo.loggedinUserNr,
                                fields = resultFields
                            };

                            // A workbookId of zero after this call is taken to mean a new row was
                            // inserted and still needs its workbook id.
                            execHelper.updateReportTable(ref report, resultFields);


                            if (report.workbookId == 0)
                            {
                                // updateReportTable gave the new row's own id (SCOPE_IDENTITY)
                                // to the report.
                                lastInsertedId = report.reportId;

                                // Consecutive new rows of one workbook share the first one's id.
                                // Rows A and B with WORKBOOKID 7 then C with 9, inserted as 101,
                                // 102 and 103: A gets 101, B gets 101, C gets 103. Because only
                                // the previous row is compared, a workbook split by other rows
                                // starts a new group.
                                if (lastWordBookId != item.WORKBOOKID)
                                {
                                    report.workbookId = lastInsertedId;
                                    lastInsertedWorkBookId = lastInsertedId;
                                    lastWordBookId = item.WORKBOOKID;
                                }
                                else
                                {
                                    report.workbookId = lastInsertedWorkBookId;
                                }
                                // Parameterized update stamping the new row with its group's
                                // workbook id; info receives any message by ref and is not
                                // checked.
                                string query = "UPDATE QDM_XLSMART SET WORKBOOKID=@WORKBOOKID WHERE ID=@ID";
                                SqlParameter[] parameters = new SqlParameter[]
                                {
                                    new SqlParameter("@WORKBOOKID", report.workbookId),
                                    new SqlParameter("@ID", lastInsertedId)
                                };
                                AppGlobal.ExecuteNonQueryFromBaseConnection(query, parameters, ref info);
                            }
                            // Runs for every processed row, whether updateReportTable inserted it
                            // or not.
                            excelHelper.StartFirmTransition(destinationPath, item, report);
                        }
                    }

                    XtraMessageBox.Show(LocalizationHelper.localize("TermTransitionForm_FirmTransitionCompleted"));
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining rows, and rows already saved stay written.
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "btnSelectFolder", ex);
            }
            finally
            {
                SplashScreenManager.CloseForm();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
