/*
 * Starts the configuration program by showing the frmDbCnfg form.
 */
using System;
using System.Windows.Forms;

namespace NavSmartConfig
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmDbCnfg());
        }
    }
}
