/*
 * Lets the user pick a report model from one of two trees and passes the choice back through
 * selectedModel and selectedModelCaption, closing the form once a model is chosen. On load it
 * fills the database combo. Setting a combo's SelectedIndex raises its SelectedIndexChanged
 * handler, so the database, firm and period combos refill one another in a chain that ends with
 * the standard-model tree being rebuilt for that database, firm and period. The user-defined tree
 * is loaded once from DynamicModelHelper. The three static index fields carry the last combo
 * positions over to later instances of the form, and each filter box narrows its tree through the
 * tree's find filter.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using NavSmartLib;
using NavSmartLib.Helper;
using NavSmartLib.LinkedTables;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NavSmartXLAddIn.TermTransition
{
    public partial class ModelsForm : XtraForm
    {
        /// <summary>
        /// Set just before the form closes on a choice: the physical model name from the standard
        /// tree, or column 3 of the user tree. If the form closes any other way it keeps its
        /// previous value, which is null on a new form.
        /// </summary>
        public string selectedModel { get; set; }
        /// <summary>
        /// For standard-tree choices this is "title(physical name)", for example "Sales(SLS)"; for
        /// user-tree choices it is the column 0 text.
        /// </summary>
        public string selectedModelCaption { get; set; }

        public ModelsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static, so the last combo positions outlive the form and are reapplied the next time any
        /// ModelsForm loads. Each is an index into the combo's current item list (after filtering),
        /// not an id, and each Load method falls back to 0 when the stored index is out of range.
        /// </summary>
        private static int activeDBIndex;
        private static int activeFirmIndex;
        private static int activePeriodIndex;

        /// <summary>
        /// Standart Modelleri Getirir
        /// </summary>
        public void GetStandartModels()
        {
            // Same lookup and binding as LoadStandardModels, except that failures are swallowed
            // without logging. With no database selected the tree keeps whatever it showed.
            if (cmbStdModelDb.EditValue != null)
            {
                List<StandardModelTreeNodeRec> standardModelsResult = null;
                try
                {
                    // A null firm or period EditValue makes the .Nr access below throw; the empty
                    // catch turns that, or any helper failure, into a null result.
                    StandardModelDataBaseRec seciliDb = (StandardModelDataBaseRec)cmbStdModelDb.EditValue;
                    Firm seciliFirma = (Firm)cmbStdModelFirm.EditValue;
                    Period seciliDonem = (Period)cmbStdModelPeriod.EditValue;

                    standardModelsResult = new StandartModelHelper().getStandardModels(seciliDb.DBType,
                                                                                        Convert.ToInt32(seciliDb.DbID),
                                                                                        seciliFirma.Nr,
                                                                                        seciliDonem.Nr,
                                                                                        AppGlobal.ErpInfo.isAdminUser);

                }
                catch (Exception)
                {
                }

                // Bound even when null, which empties the tree instead of leaving models from the
                // previous selection visible.
                treeListStdModels.DataSource = standardModelsResult;

                if (standardModelsResult != null)
                {
                    // These two fields turn the flat record list into a hierarchy: each record
                    // appears under the record whose nodeRef equals its nodeParentRef.
                    treeListStdModels.KeyFieldName = "nodeRef";
                    treeListStdModels.ParentFieldName = "nodeParentRef";
                    // Only nodeTitle stays visible, under a localized caption; the hidden columns
                    // are still readable through GetValue.
                    for (int colIndex = 0; colIndex < treeListStdModels.Columns.Count; colIndex++)
                    {
                        if (treeListStdModels.Columns[colIndex].FieldName.Equals("nodeTitle"))
                        {
                            treeListStdModels.Columns[colIndex].Caption = LocalizationHelper.localize("MainForm_ModelName");
                        }
                        else
                        {
                            treeListStdModels.Columns[colIndex].Visible = false;
                        }
                    }
                    treeListStdModels.ExpandAll();
                }
            }
        }

        private void LoadFirmCombo(StandardModelDataBaseRec db, ImageComboBoxEdit combo)
        {
            // The combo is cleared first, so a database with no firms leaves it empty. Then no
            // index is set, and neither the period combo nor the tree is refreshed from here.
            List<Firm> dbFirms = new StandartModelHelper().getFirms(db);
            combo.Properties.Items.Clear();
            if (dbFirms != null && dbFirms.Count > 0)
            {
                foreach (var firm in dbFirms)
                {
                    // The firm number is zero-padded to three digits, so firm 5 is shown as "(005)
                    // " followed by its name.
                    string txt = string.Format("({0}) {1}", string.Format("{0:D3}", firm.Nr), firm.Name);
                    combo.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem { Description = txt, Value = firm });
                }
            }

            if (combo.Properties.Items.Count > 0)
            {
                // For cmbStdModelFirm this raises cmbStdModelFirm_SelectedIndexChanged when the
                // index changes, which loads the periods. Example: activeFirmIndex 3 with only 2
                // firms listed selects index 0.
                combo.SelectedIndex = (activeFirmIndex >= 0 && activeFirmIndex < combo.Properties.Items.Count) ? activeFirmIndex : 0;
            }
        }

        private void LoadPeriodCombo(StandardModelDataBaseRec db, int firmNr, ImageComboBoxEdit combo)
        {
            // Periods depend on both the database and the firm number.
            List<Period> dbPeriods = new StandartModelHelper().getPeriods(db, firmNr);
            combo.Properties.Items.Clear();
            if (dbPeriods != null && dbPeriods.Count > 0)
            {
                foreach (var period in dbPeriods)
                {
                    combo.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem { Description = period.PeriodRangeTxt, Value = period });
                }
            }
            if (combo.Properties.Items.Count > 0)
            {
                // For cmbStdModelPeriod this raises cmbStdModelPeriod_SelectedIndexChanged, which
                // rebuilds the standard-model tree. The same fallback to 0 applies when the stored
                // index is out of range.
                combo.SelectedIndex = (activePeriodIndex >= 0 && activePeriodIndex < combo.Properties.Items.Count) ? activePeriodIndex : 0;
            }
        }

        private void ModelsForm_Load(object sender, EventArgs e)
        {
            LocalizationHelper.localizeForm(this);

            // Any ERP type other than LOGO and DORLEVEL keeps the database type 12, the same as
            // LOGO.
            int stdModelDbType = (int)ErpTypeOptions.ErpType_Logo;
            switch (AppGlobal.parentErpType)
            {
                case ParentErpTypeEnum.LOGO:
                    stdModelDbType = (int)ErpTypeOptions.ErpType_Logo;
                    break;
                case ParentErpTypeEnum.DORLEVEL:
                    stdModelDbType = (int)ErpTypeOptions.ErpType_Dorlevel;
                    break;
            }

            List<StandardModelDataBaseRec> dbsList = new StandartModelHelper().getStandardModelDbList(stdModelDbType);


            // Filling the database combo starts the chain database, firm, period, then
            // LoadStandardModels through the SelectedIndexChanged handlers.
            LoadDBs(dbsList, cmbStdModelDb);

            // Runs again after that chain, so the tree is built even when no SelectedIndexChanged
            // event fired. With nothing selected in the database combo it does nothing.
            LoadStandardModels();
            LoadDynamicModels();
        }

        private void LoadStandardModels()
        {
            // Failures here are logged rather than swallowed. A missing firm or period throws at
            // .Nr, is logged, and leaves the tree bound to null.
            if (cmbStdModelDb.EditValue != null)
            {
                List<StandardModelTreeNodeRec> standardModelsResult = null;
                try
                {
                    StandardModelDataBaseRec seciliDb = (StandardModelDataBaseRec)cmbStdModelDb.EditValue;
                    Firm seciliFirma = (Firm)cmbStdModelFirm.EditValue;
                    Period seciliDonem = (Period)cmbStdModelPeriod.EditValue;

                    standardModelsResult = new StandartModelHelper().getStandardModels(seciliDb.DBType,
                                                                                        Convert.ToInt32(seciliDb.DbID),
                                                                                        seciliFirma.Nr,
                                                                                        seciliDonem.Nr,
                                                                                        AppGlobal.ErpInfo.isAdminUser);
                }
                catch (Exception ex)
                {
                    logUtil.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "LoadStandardModel", ex);
                }

                treeListStdModels.DataSource = standardModelsResult;

                if (standardModelsResult != null)
                {
                    treeListStdModels.KeyFieldName = "nodeRef";
                    treeListStdModels.ParentFieldName = "nodeParentRef";
                    for (int colIndex = 0; colIndex < treeListStdModels.Columns.Count; colIndex++)
                    {
                        if (treeListStdModels.Columns[colIndex].FieldName.Equals("nodeTitle"))
                        {
                            treeListStdModels.Columns[colIndex].Caption = LocalizationHelper.localize("MainForm_ModelName");
                        }
                        else
                        {
                            treeListStdModels.Columns[colIndex].Visible = false;
                        }
                    }
                    treeListStdModels.ExpandAll();
                }
            }
        }

        private void LoadDBs(List<StandardModelDataBaseRec> dbs, ImageComboBoxEdit combo)
        {
            // Databases with a null or empty name are skipped in every case.
            combo.Properties.Items.Clear();
            if (dbs != null && dbs.Count > 0)
            {
                foreach (var vtipi in dbs)
                {
                    if (!string.IsNullOrEmpty(vtipi.DbName))
                    {
                        // For LOGO every named database is listed. For any other ERP type, ErpInfo
                        // must be an ErpInfoDorlevel, and only databases whose names are in
                        // AllowedDbNames are added.
                        if (AppGlobal.parentErpType == ParentErpTypeEnum.LOGO)
                        {
                            combo.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem { Description = vtipi.DbName, Value = vtipi });
                        }
                        else if (((ErpInfoDorlevel)AppGlobal.ErpInfo).AllowedDbNames.Contains(vtipi.DbName))
                        {
                            combo.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem { Description = vtipi.DbName, Value = vtipi });
                        }

                    }
                }
            }
            if (combo.Properties.Items.Count > 0)
            {
                // This raises cmdStdModelDb_SelectedIndexChanged when the index changes, which
                // stores the index and reloads the firm combo.
                combo.SelectedIndex = (activeDBIndex >= 0 && activeDBIndex < combo.Properties.Items.Count) ? activeDBIndex : 0;
            }
        }

        private void LoadDynamicModels()
        {
            // User-defined models are fetched once per form and do not depend on the combos. A
            // null result leaves the tree unbound and its columns untouched.
            List<DynamicModelRec> dynamicModelsResult = new DynamicModelHelper().getDynamicModels(AppGlobal.ErpInfo.isAdminUser);

            if (dynamicModelsResult != null)
            {
                treeListUserModels.DataSource = dynamicModelsResult;
                treeListUserModels.KeyFieldName = "RPG_REF";
                treeListUserModels.ParentFieldName = "RPG_PARENT";
                // Column 0 is treated as the name column and is the only one shown. Columns 1
                // onward are hidden, but treeListUserModels_Click still reads column 3 from them.
                treeListUserModels.Columns[0].Caption = "Model Adı";
                for (int colIndex = 1; colIndex < treeListUserModels.Columns.Count; colIndex++)
                {
                    treeListUserModels.Columns[colIndex].Visible = false;
                }
                treeListUserModels.ExpandAll();
            }
        }

        public void GetFilteredTreeList(DevExpress.XtraEditors.Controls.ChangingEventArgs e, TreeList treeList)
        {
            // Reads NewValue because during EditValueChanging the editor still holds the old text.
            // A null, non-string or empty value applies an empty find filter, which shows the
            // whole tree again.
            if (e.NewValue != null && e.NewValue is string && !string.IsNullOrEmpty((string)e.NewValue))
            {
                treeList.ApplyFindFilter((String)e.NewValue);
            }
            else
            {
                treeList.ApplyFindFilter(String.Empty);
            }
        }

        private void txtModelFilter_EditValueChanging_1(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Handler for txtStdModelFilter; it filters only the standard-model tree.
            GetFilteredTreeList(e, this.treeListStdModels);
        }

        private void cmdStdModelDb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored before the firm combo reloads. activeFirmIndex is not reset, so the previous
            // firm position is tried first in the newly chosen database.
            activeDBIndex = cmbStdModelDb.SelectedIndex;
            LoadFirmCombo((StandardModelDataBaseRec)cmbStdModelDb.EditValue, cmbStdModelFirm);
        }

        private void cmbStdModelFirm_SelectedIndexChanged(object sender, EventArgs e)
        {
            activeFirmIndex = cmbStdModelFirm.SelectedIndex;
            // The Firm is the item Value set in LoadFirmCombo. Its periods are looked up for the
            // currently selected database.
            LoadPeriodCombo((StandardModelDataBaseRec)cmbStdModelDb.EditValue, ((Firm)cmbStdModelFirm.EditValue).Nr, cmbStdModelPeriod);
        }

        private void treeListUserModels_Click(object sender, EventArgs e)
        {
            // Only the first selected node counts. Its values are read from the bound record, even
            // though those columns are hidden.
            var selection = treeListUserModels.Selection;

            if (selection != null)
            {
                if (selection.Count > 0)
                {
                    selectedModel = selection[0].GetValue(treeListUserModels.Columns[3]).ToString();
                    selectedModelCaption = selection[0].GetValue(treeListUserModels.Columns[0]).ToString();
                    this.Close();
                }
            }
        }

        private void treeListStdModels_Click(object sender, EventArgs e)
        {
            var selection = this.treeListStdModels.Selection;
            // Column 3 is read as the model name and column 0 as its caption. A click that leaves
            // no node selected does nothing.
            if (selection == null || selection.Count == 0)
            {
                return;
            }
            selectedModel = selection[0].GetValue(treeListStdModels.Columns[3]).ToString();
            selectedModelCaption = selection[0].GetValue(treeListStdModels.Columns[0]).ToString();
            this.Close();
        }

        private void treeListStdModels_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Ignored unless the tree itself has input focus. Focused-node changes that happen
            // while the user works elsewhere, such as after rebinding from a combo, therefore do
            // not pick a model.
            if (e != null && e.Node != null && e.Node.TreeList.Focused)
            {
                object selectedRow = e.Node.TreeList.GetDataRecordByNode(e.Node);
                if (selectedRow != null && selectedRow is StandardModelTreeNodeRec)
                {
                    StandardModelTreeNodeRec selectedTreeRow = (StandardModelTreeNodeRec)selectedRow;

                    // Nodes whose modelPHYSICALNAME is exactly the empty string keep the form
                    // open. Any other node becomes the selection and closes the form.
                    if (selectedTreeRow.modelPHYSICALNAME != string.Empty)
                    {
                        selectedModel = selectedTreeRow.modelPHYSICALNAME;
                        selectedModelCaption = string.Format("{0}({1})", selectedTreeRow.nodeTitle, selectedTreeRow.modelPHYSICALNAME);
                        this.Close();
                    }
                }
            }
        }

        private void treeListStdModels_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e != null && e.Node != null)
            {
                object selectedRow = e.Node.TreeList.GetDataRecordByNode(e.Node);
                if (selectedRow != null && selectedRow is StandardModelTreeNodeRec)
                {
                    if (((StandardModelTreeNodeRec)selectedRow).nodeType.Equals(StandardModelTreeNodeTypeEnum.MODEL))
                    {
                        // The indexes point into imgCollectionStdModels, the tree's
                        // StateImageList. Models get 0, modules get 2, and subgroups get -1, which
                        // shows no state image. Other node types keep the default.
                        e.NodeImageIndex = 0;
                    }
                    else if (((StandardModelTreeNodeRec)selectedRow).nodeType.Equals(StandardModelTreeNodeTypeEnum.SUBGROUP))
                    {
                        e.NodeImageIndex = -1;
                    }
                    else if (((StandardModelTreeNodeRec)selectedRow).nodeType.Equals(StandardModelTreeNodeTypeEnum.MODULE))
                    {
                        e.NodeImageIndex = 2;
                    }
                }
            }
        }

        private void cmbStdModelPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The position is remembered first, then the tree is rebuilt for the new database,
            // firm and period combination.
            activePeriodIndex = cmbStdModelPeriod.SelectedIndex;
            LoadStandardModels();
        }

        private void txtUserModelFilter_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Handler for txtUserModelFilter; it filters only the user-model tree.
            GetFilteredTreeList(e, this.treeListUserModels);
        }

        private void treeListUserModels_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e != null && e.Node != null)
            {
                object selectedRow = e.Node.TreeList.GetDataRecordByNode(e.Node);
                if (selectedRow != null && selectedRow is DynamicModelRec)
                {
                    // RPG_TYPE is converted to int and compared with DynaminModelType values.
                    // Directories get image 0, Excel models 2 and any other type 1, all from
                    // imgCollectionUserModels.
                    switch (Convert.ToInt32(((DynamicModelRec)selectedRow).RPG_TYPE))
                    {
                        case (int)DynaminModelType.DIRECTORY:
                            e.NodeImageIndex = 0;
                            break;
                        case (int)DynaminModelType.EXCEL:
                            e.NodeImageIndex = 2;
                            break;
                        default:
                            e.NodeImageIndex = 1;
                            break;
                    }
                }
            }
        }
    }
}
