// Stand-in for DevExpress.XtraSplashScreen: shows one wait form while a long task runs and
// closes it afterwards.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashScreen
{
    public class WaitForm : XtraForm
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }

    public static class SplashScreenManager
    {
        private static Form _form;

        /// <summary>
        /// This stub ignores both fade flags and shows the form on the caller's thread; DevExpress
        /// gives it a separate one.
        /// </summary>
        public static void ShowForm(Type formType, bool useFadeIn, bool useFadeOut)
        {
            CloseForm();
            _form = (Form)Activator.CreateInstance(formType);
            _form.Show();
            _form.Refresh();
        }

        public static void CloseForm()
        {
            _form?.Close();
            _form?.Dispose();
            _form = null;
        }
    }
}
