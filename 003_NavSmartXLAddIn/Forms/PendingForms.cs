// Forms of the add-in's later issue, in the shape their callers use: each opens as an empty
// window and closes with Cancel. Issue 14 completes the function, management, web, about and
// model-creation ones.
using System.Collections.Generic;
using DevExpress.XtraEditors;
using NavSmartLib.Helper;

namespace NavSmartLib
{
    /// <summary>The list of errors a task ended with; issue 14.</summary>
    public class ErrorListForm : XtraForm
    {
        public ErrorListForm(string caption, List<string> errors)
        {
            Text = caption;
        }
    }
}

namespace NavSmartXLAddIn
{
    /// <summary>The worksheet function picker for the active cell's formula; issue 14.</summary>
    public class FunctionDialog : XtraForm
    {
        public FunctionDialog(string formula)
        {
            Text = "Fonksiyon Ekle";
        }
    }
}

namespace NavSmartLib.Management
{
    public class DbModelsFormDorlevel : XtraForm
    {
        public DbModelsFormDorlevel()
        {
            Text = "Dorlevel Modelleri";
        }
    }

    public class UserModelsForm : XtraForm
    {
        public UserModelsForm()
        {
            Text = "Kullanıcı Modelleri";
        }
    }

    /// <summary>Creates the standard models for the chosen periods.</summary>
    public class DBModelCreateForm : XtraForm
    {
        public List<LogoDbNode> _periodList;

        public DBModelCreateForm(CreateModelsInfo createModelsInfo, List<LogoDbNode> periodList)
        {
            Text = "Model Oluştur";
            _periodList = periodList;
        }
    }
}

namespace NavSmartLib.LinkedTables
{
    public class LinkedServerBrowser : XtraForm
    {
        public LinkedServerBrowser()
        {
            Text = "Bağlantılı Veritabanları";
        }
    }

    public class LinkedTablesBrws : XtraForm
    {
        public LinkedTablesBrws()
        {
            Text = "Bağlantılı Tablolar";
        }
    }
}

namespace NavSmartLib.Agent
{
    public class TasksBrowser : XtraForm
    {
        public TasksBrowser()
        {
            Text = "Görevler";
        }
    }
}

namespace NavSmartLib.About
{
    public class AboutForm : XtraForm
    {
        public AboutForm()
        {
            Text = "Hakkında";
        }
    }
}

namespace NavSmartLib.DatabaseBackup
{
    public class DatabaseBackupBrowser : XtraForm
    {
        public DatabaseBackupBrowser()
        {
            Text = "Rapor Yedekleri";
        }
    }
}

namespace NavSmartLib.WebReportWizard
{
    public class WizardReportPage : XtraForm
    {
        public WizardReportPage(WizardReportHelper helper, WizardReportContainer container)
        {
            Text = "Raporları Web'de Yayınla";
        }
    }
}

namespace NavSmartLib.WebReportManagement
{
    public class WebReportBrowser : XtraForm
    {
        public WebReportBrowser()
        {
            Text = "Raporları Yönet";
        }
    }
}
