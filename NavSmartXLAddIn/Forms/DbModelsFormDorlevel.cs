/*
 * Shows a database chooser above a grid, and picking a database flattens its firms, their periods
 * and each period's standard models into one row per model. The database list loads on Load, and
 * selecting index 0 there fires the chooser handler that fills the grid.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using NavSmartLib.Helper;
using NavSmartLib.LinkedTables;

namespace NavSmartLib.Management
{
    /// <summary>The standard models of the Dorlevel databases: the database chosen above, its models below.</summary>
    public class DbModelsFormDorlevel : XtraForm
    {
        private readonly StandartModelHelper _helper = new StandartModelHelper();
        private readonly ComboBoxEdit cmbDatabase;
        private readonly GridControl gridControl;
        private List<StandardModelDataBaseRec> _databases = new List<StandardModelDataBaseRec>();

        public DbModelsFormDorlevel()
        {
            gridControl = BrowserLayout.AddGrid(this, "DbModelsFormDorlevel", "Dorlevel Modelleri", BrowserLayout.Button("btnClose", "Kapat"));
            cmbDatabase = BrowserLayout.AddChooser(this, "cmbDatabase", (s, e) =>
            {
                // The combo's items are added in _databases order, so SelectedIndex maps straight
                // to the record. In the query below, a null list at any level counts as empty, so
                // for example a firm with no periods adds no rows.
                var db = _databases[cmbDatabase.SelectedIndex];
                // Every firm's and period's models of the database.
                gridControl.DataSource = (from firm in _helper.getFirms(db) ?? new List<Firm>()
                                          from period in _helper.getPeriods(db, firm.Nr) ?? new List<Period>()
                                          from m in _helper.getStandardModels(db.DBType, System.Convert.ToInt32(db.DbID), firm.Nr, period.Nr, AppGlobal.ErpInfo.isAdminUser) ?? new List<StandardModelTreeNodeRec>()
                                          select new { firm.Name, period.PeriodRangeTxt, m.nodeTitle, m.nodeType, m.modelPHYSICALNAME }).ToList();
            });
            Load += (s, e) =>
            {
                // A null result keeps the current, initially empty list, so the combo stays empty
                // and no selection fires.
                _databases = _helper.getStandardModelDbList((int)ErpTypeOptions.ErpType_Dorlevel) ?? _databases;
                cmbDatabase.Properties.Items.AddRange(_databases.Select(d => d.DbName).ToArray());
                if (_databases.Count > 0) cmbDatabase.SelectedIndex = 0;
            };
        }
    }
}
