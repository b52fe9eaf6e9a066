using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using NavSmartConfig;
using NavSmartLib.DbConfig;
using Newtonsoft.Json;
using Xunit;

// The runs share the process's settings path and the one WinForms thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NavSmartConfig.Tests
{
    /// <summary>
    /// Shows frmDbCnfg on a settings file of its own, calls its handlers as its buttons do, and
    /// answers the message boxes and dialogs they open, recording each message.
    /// </summary>
    internal sealed class ConfigFormRun : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly Timer _timer = new Timer { Interval = 50 };
        private readonly string _settingsBefore = Environment.GetEnvironmentVariable("NAVSMART_CONFIG");

        public readonly string ConfigPath = Path.Combine(Path.GetTempPath(), "navsmart-" + Guid.NewGuid().ToString("N") + ".json");
        public readonly List<string> Messages = new List<string>();
        public readonly frmDbCnfg Form;

        /// <summary>The answer to confirmations.</summary>
        public DialogResult Answer = DialogResult.Yes;

        /// <summary>Fills in and closes any other dialog the form opens.</summary>
        public Action<Form> OnDialog;

        public ConfigFormRun(DbConfigCls saved = null)
        {
            Environment.SetEnvironmentVariable("NAVSMART_CONFIG", ConfigPath);
            if (saved != null)
                File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(saved));
            _timer.Tick += (s, e) => AnswerOpenDialogs();
            _timer.Start();
            Form = new frmDbCnfg();
            Form.Show();
            Application.DoEvents();
        }

        public string LastMessage => Messages.LastOrDefault();

        public T Field<T>(string name) => (T)typeof(frmDbCnfg).GetField(name, Members).GetValue(Form);

        public void Set(string editor, string text) => Field<Control>(editor).Text = text;

        public void Click(string handler) => Invoke(handler, EventArgs.Empty);

        public void Invoke(string handler, EventArgs e) => typeof(frmDbCnfg).GetMethod(handler, Members).Invoke(Form, new object[] { Form, e });

        /// <summary>Fills in the ERP login of the Dorlevel REST stand-in that test.sh starts, with the given password.</summary>
        public void FillErp(string password)
        {
            Set("edtDorlevelServiceAddress", Environment.GetEnvironmentVariable("DORLEVEL_REST_URL"));
            Set("edtDorlevelBranchCode", "0");
            Set("edtDorlevelDatabaseName", "DORLEVEL");
            Set("edtDorlevelDatabaseUser", "erpdb");
            Set("edtDorlevelDatabasePassword", "erpdb1");
            Set("edtDorlevelUsername", "admin");
            Set("edtDorlevelPassword", password);
        }

        /// <summary>A port nothing listens on now.</summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public DbConfigCls Saved() => File.Exists(ConfigPath) ? JsonConvert.DeserializeObject<DbConfigCls>(File.ReadAllText(ConfigPath)) : null;

        private void AnswerOpenDialogs()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
            {
                var text = open.GetType().GetField("msgbox_text", Members);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(open));
                    open.DialogResult = Answer;
                }
                else
                    OnDialog?.Invoke(open);
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
            if (!Form.IsDisposed)
                Form.Close();
            Form.Dispose();
            File.Delete(ConfigPath);
            Environment.SetEnvironmentVariable("NAVSMART_CONFIG", _settingsBefore);
        }
    }
}
