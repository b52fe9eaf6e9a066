// Forms of the add-in's later issues, in the shape their callers use: each opens as an empty
// window and closes with Cancel. Issue 13 completes the report ones (MainForm, ExcelFolderSelectionForm,
// UserModelsDesigner), issue 14 the function, management, web, about and model-creation ones.
using System.Collections.Generic;
using DevExpress.XtraEditors;
using NavSmartLib.Helper;

namespace NavSmartLib
{
    /// <summary>The report designer: fills the report's model, SQL and result type; issue 13.</summary>
    public class MainForm : XtraForm
    {
        public MainForm(Report report)
        {
            Text = "Rapor";
        }
    }
}

namespace NavSmartXLAddIn.TermTransition
{
    /// <summary>Picks the folders of the firm/period transition; issue 13.</summary>
    public class ExcelFolderSelectionForm : XtraForm
    {
        public ExcelFolderSelectionForm()
        {
            Text = "Firma/Dönem Aktarma";
        }
    }
}

namespace NavSmartLib.Management
{
    /// <summary>Edits a user model; issue 13.</summary>
    public class UserModelsDesigner : XtraForm
    {
        public UserModelsDesigner(DynamicModelRec model)
        {
            Text = "Kullanıcı Modeli";
        }
    }
}
