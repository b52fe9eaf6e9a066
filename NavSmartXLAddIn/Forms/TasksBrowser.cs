/*
 * Lists the agent's scheduled tasks in a grid built by BrowserLayout, with a panel above it for a
 * workbook path and a period in minutes. A TasksHelper bound to the add-in's base database
 * connection does all reading, adding and deleting. Every add or delete, whether it succeeded or
 * not, is followed by reloading the grid, so the grid always mirrors what is stored. The path box
 * starts with the active Excel workbook's full path, taken through Excel-DNA.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using ExcelDna.Integration;
using NavSmartLib.DbConfig;
using Excel = Microsoft.Office.Interop.Excel;

namespace NavSmartLib.Agent
{
    /// <summary>The agent's tasks: adds one for a workbook file (the active workbook's by default) and a period in minutes, deletes the chosen one.</summary>
    public class TasksBrowser : XtraForm
    {
        /// <summary>
        /// The connection string is built once from AppGlobal.appDBInfo when the form is created;
        /// later changes to that info are not seen by this form.
        /// </summary>
        private readonly TasksHelper _helper = new TasksHelper(DbConfigHelper.getConnStr(AppGlobal.appDBInfo));
        private readonly GridControl gridControl;
        private readonly TextEdit txtFileName = new TextEdit { Name = "txtFileName" };
        private readonly TextEdit txtPeriod = new TextEdit { Name = "txtPeriod", Text = "60" };

        public TasksBrowser()
        {
            gridControl = BrowserLayout.AddGrid(this, "TasksBrowser", "Görevler",
                BrowserLayout.Button("btnAdd", "Ekle", btnAdd_Click), BrowserLayout.Button("btnDelete", "Sil", btnDelete_Click), BrowserLayout.Button("btnClose", "Kapat"));
            var panel = new PanelControl { Dock = DockStyle.Top, Height = 64 };
            panel.Controls.Add(new LabelControl { Text = "Dosya", Location = new Point(6, 8), AutoSize = true });
            panel.Controls.Add(new LabelControl { Text = "Periyot (dk.)", Location = new Point(480, 8), AutoSize = true });
            txtFileName.SetBounds(6, 28, 466, 22);
            txtPeriod.SetBounds(480, 28, 80, 22);
            // Null when Excel has no active workbook, which leaves the box empty.
            txtFileName.Text = (ExcelDnaUtil.Application as Excel.Application)?.ActiveWorkbook?.FullName;
            panel.Controls.AddRange(new Control[] { txtFileName, txtPeriod });
            Controls.Add(panel);
            // Sending the docked panel to the back of the z-order makes it dock first, so it takes
            // the top strip and the grid fills the rest.
            panel.SendToBack();
            Load += (s, e) => refreshList();
        }

        private void refreshList()
        {
            string errStr = string.Empty;
            gridControl.DataSource = _helper.getTasks(ref errStr);
            if (!string.IsNullOrEmpty(errStr)) AppGlobal.ShowError(errStr);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string errStr = string.Empty;
            // An unparsable period falls back to 0 through StrToIntDef, so "abc", "0" and "-5" are
            // all rejected along with an empty path. The task name is the file name without its
            // extension, e.g. C:\x\Sales.xlsx gives "Sales".
            if (string.IsNullOrWhiteSpace(txtFileName.Text) || AppGlobal.StrToIntDef(txtPeriod.Text, 0) <= 0)
                AppGlobal.ShowError("Dosya ve periyot belirtilmelidir.");
            else if (!_helper.addTask(Path.GetFileNameWithoutExtension(txtFileName.Text), txtFileName.Text, AppGlobal.StrToIntDef(txtPeriod.Text, 0), ref errStr))
                AppGlobal.ShowError(errStr);
            refreshList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is current or the row isn't bound to a DataRowView.
            if (!(gridControl.CurrentRow?.DataBoundItem is DataRowView row)) return;
            string errStr = string.Empty;
            // The delete runs only after the user confirms, with the ID column converted to int.
            // Declining still reloads the list.
            if (AppGlobal.ConfirmYn($"{row["TASKNAME"]} silinsin mi?") && !_helper.deleteTask(Convert.ToInt32(row["ID"]), ref errStr))
                AppGlobal.ShowError(errStr);
            refreshList();
        }
    }
}
