using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;

namespace NavSmartLib
{
    /// <summary>The errors a task ended with, one a row, under the task's outcome as caption.</summary>
    public class ErrorListForm : XtraForm
    {
        public ErrorListForm(string caption, List<string> errors)
        {
            var grid = BrowserLayout.AddGrid(this, "ErrorListForm", caption, BrowserLayout.Button("btnClose", "Kapat"));
            grid.DataSource = (errors ?? new List<string>()).Select(e => new { Hata = e }).ToList();
        }
    }
}
