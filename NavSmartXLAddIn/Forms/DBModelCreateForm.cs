/*
 * Offers a checked list of periods in place of the standard browser grid. OK empties the caller's
 * own list object, refills it with the ticked LogoDbNode items and stamps the current language on
 * the caller's CreateModelsInfo. The list fills on Load from every ErpType_Dorlevel database, each
 * of its firms and each firm's periods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib.Helper;
using NavSmartLib.LinkedTables;

namespace NavSmartLib.Management
{
    /// <summary>The periods of the Dorlevel database's firms to create the standard models for; OK hands the ticked ones back in _periodList.</summary>
    public class DBModelCreateForm : XtraForm
    {
        public List<LogoDbNode> _periodList;
        private readonly CheckedListBox lstPeriods = new CheckedListBox { Name = "lstPeriods", Dock = DockStyle.Fill, CheckOnClick = true };

        public DBModelCreateForm(CreateModelsInfo createModelsInfo, List<LogoDbNode> periodList)
        {
            _periodList = periodList;
            // The GridControl that AddGrid returns is hidden, so the checked list takes its place.
            BrowserLayout.AddGrid(this, "DBModelCreateForm", "Model Oluştur", BrowserLayout.Button("btnOk", "Tamam", (s, e) =>
            {
                _periodList.Clear();
                _periodList.AddRange(lstPeriods.CheckedItems.Cast<LogoDbNode>());
                createModelsInfo.Language = AppGlobal.CurrentLanguage;
                DialogResult = DialogResult.OK;
            }), BrowserLayout.Button("btnCancel", "İptal")).Visible = false;
            Controls.Add(lstPeriods);
            // BringToFront makes the fill-docked list dock last, so it takes only the space that
            // other docked controls leave.
            lstPeriods.BringToFront();
            lstPeriods.DisplayMember = nameof(LogoDbNode.nodeTitle);
            Load += (s, e) =>
            {
                var helper = new StandartModelHelper();
                // Each item shows through DisplayMember as "DbName firmNr firmName periodNr
                // range", and a null database list leaves the box empty.
                foreach (var db in helper.getStandardModelDbList((int)ErpTypeOptions.ErpType_Dorlevel) ?? new List<StandardModelDataBaseRec>())
                    foreach (var firm in helper.getFirms(db))
                        foreach (var period in helper.getPeriods(db, firm.Nr))
                            lstPeriods.Items.Add(new LogoDbNode { nodeDbId = System.Convert.ToInt32(db.DbID), nodeTitle = $"{db.DbName} {firm.Nr} {firm.Name} {period.Nr} {period.PeriodRangeTxt}" });
            };
        }
    }
}
