/*
 * Runs sp_addlogin on the configured server, passing the entered name and password as parameters.
 * Only on success are the two values copied into the holders the caller passed and the dialog
 * closed with OK. On failure the error is shown and the form stays open for another try.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;

namespace NavSmartLib
{
    /// <summary>
    /// Adds a SQL Server login on the configured server and hands its name and password back to
    /// the caller.
    /// </summary>
    public partial class frmAddNewSqlUser : XtraForm
    {
        private readonly DbConfigCls _dbConfig;
        private readonly StringPassClass _username;
        private readonly StringPassClass _password;

        public frmAddNewSqlUser(DbConfigCls dbConfig, StringPassClass username, StringPassClass password)
        {
            InitializeComponent();
            _dbConfig = dbConfig;
            _username = username;
            _password = password;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            var parameters = new[] { new SqlParameter("@loginame", edtUserName.Text), new SqlParameter("@passwd", edtPassword.Text) };
            // A null table is taken as failure, with the reason left in msg.
            if (new LThreadSafeDBIO(DbConfigHelper.getConnStr(_dbConfig)).GetDataTableOfQueryFromBaseConnection("EXEC sp_addlogin @loginame, @passwd", parameters, 0, ref msg) == null)
            {
                AppGlobal.ShowError(msg);
                return;
            }
            _username.StrVal = edtUserName.Text;
            _password.StrVal = edtPassword.Text;
            // Setting DialogResult closes the modal dialog. Cancel closes it without touching the
            // holders.
            DialogResult = DialogResult.OK;
        }
    }
}
