/*
 * Drives the settings window through ConfigFormRun, which opens the form either empty or from a
 * given DbConfigCls. It sets controls by field name, fires event handlers by method name and
 * records the messages the form shows in Messages and LastMessage. Each test disposes its run, so
 * no form outlives the test. The cases cover loading, the ERP service check, the web port check,
 * reading a certificate from the machine store and the link between the two backup check boxes,
 * and none of them touches SQL Server.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;
using NavSmartLib.Shared.Enums;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Xunit;

namespace NavSmartConfig.Tests
{
    /// <summary>The jobs of the settings window that need no SQL Server: load, ERP check, web check, certificate, backup flags.</summary>
    public class FormJobTests
    {
        [Fact]
        public void Load_FillsTheFieldsFromTheSavedSettings()
        {
            // These saved settings fill every field the asserts below read back; ErpFirmNumber 7
            // must appear in the Dorlevel branch code box.
            var saved = new DbConfigCls
            {
                SqlServerName = "127.0.0.1,1433", DbName = "DORLEVEL", UserName = "sa", Password = "pw",
                SaveReportsOnDatabase = true, AutoSyncBackupProcess = true, Address = "portal.local", Port = 5200, ErpBridgeServicePort = 5201,
                ErpType = ErpType.Tiger, ErpRestServiceAddress = "http://127.0.0.1:1", ErpUsername = "admin", ErpFirmNumber = 7
            };
            using (var run = new ConfigFormRun(saved))
            {
                // Loading from complete settings must raise no message box.
                Assert.Empty(run.Messages);
                Assert.Equal("127.0.0.1,1433", run.Field<Control>("edtSqlServerName").Text);
                Assert.Equal("pw", run.Field<Control>("edtPassword").Text);
                Assert.True(run.Field<CheckEdit>("chkAutoSyncBackupProcess").Checked);
                Assert.Equal("5200", run.Field<Control>("edtPort").Text);
                Assert.Equal("7", run.Field<Control>("edtDorlevelBranchCode").Text);
                Assert.Equal("admin", run.Field<Control>("edtDorlevelUsername").Text);
                // With saved settings the tab pages are already unlocked, and for these settings
                // page 5 is shown while page 4 stays hidden.
                Assert.True(run.Field<XtraTabPage>("xtraTabPage3").PageEnabled);
                Assert.True(run.Field<XtraTabPage>("xtraTabPage5").PageVisible);
                Assert.False(run.Field<XtraTabPage>("xtraTabPage4").PageVisible);
            }
        }

        [Fact]
        public void Load_WithoutSavedSettings_KeepsTheDefaultsAndLocksThePages()
        {
            // With no saved settings the boxes keep the form's defaults (database DORLEVEL, port
            // 5100), and pages 2 and 5 stay disabled.
            using (var run = new ConfigFormRun())
            {
                Assert.Equal("DORLEVEL", run.Field<Control>("edtDbName").Text);
                Assert.Equal("5100", run.Field<Control>("edtPort").Text);
                Assert.False(run.Field<XtraTabPage>("xtraTabPage2").PageEnabled);
                Assert.False(run.Field<XtraTabPage>("xtraTabPage5").PageEnabled);
            }
        }

        [Fact]
        public void ErpCheck_AcceptsAUserOfTheService_AndRefusesAWrongPassword()
        {
            using (var run = new ConfigFormRun())
            {
                // FillErp fills the ERP login boxes. The second click below differs from the first
                // only in the password, so the pair shows that the check follows the service's
                // answer to the login.
                run.FillErp("admin1");
                run.Click("btnCheckErpService_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_ConnectionSucced"), run.LastMessage);

                run.Set("edtDorlevelPassword", "wrong");
                run.Click("btnCheckErpService_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_ErpSettingsConnectionFailed"), run.LastMessage);
            }
        }

        [Fact]
        public void WebCheck_PassesOnFreePorts_AndFailsOnAPortInUse()
        {
            using (var run = new ConfigFormRun())
            {
                // Both ports are free when requested, so this check has no port in use to refuse.
                run.Set("edtPort", ConfigFormRun.FreePort().ToString());
                run.Set("edtErpBridgeServicePort", ConfigFormRun.FreePort().ToString());
                run.Click("btnCheck_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_WebSettingsConnectionSuccessed"), run.LastMessage);

                // Port 0 lets the operating system pick a free port. Keeping the listener started
                // holds that port busy while the check runs, and the finally block releases it
                // even when an assertion fails.
                var busy = new TcpListener(IPAddress.Loopback, 0);
                busy.Start();
                try
                {
                    run.Set("edtPort", ((IPEndPoint)busy.LocalEndpoint).Port.ToString());
                    run.Click("btnCheck_Click");
                    Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_WebSettingsConnectionFailed"), run.LastMessage);
                }
                finally
                {
                    busy.Stop();
                }
            }
        }

        [Fact]
        public void WebCheck_RefusesEqualPorts()
        {
            using (var run = new ConfigFormRun())
            {
                // The same free port is used for both the portal and the ERP bridge service; each
                // is free on its own, yet the check refuses the pair.
                var port = ConfigFormRun.FreePort().ToString();
                run.Set("edtPort", port);
                run.Set("edtErpBridgeServicePort", port);
                run.Click("btnCheck_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_WebSettingsConnectionFailed"), run.LastMessage);
            }
        }

        /// <summary>A self-signed certificate for CN=portal.test, public part only.</summary>
        private const string PortalCertificate =
            "MIICCjCCAXOgAwIBAgIUce/5CSlmPD19Vd2Ssf3ZEzAu2NgwDQYJKoZIhvcNAQELBQAwFjEUMBIGA1UEAwwLcG9ydGFsLnRlc3Qw" +
            "IBcNMjYxMjE0MTM1MjE5WhgPMjEyNjExMjAxMzUyMTlaMBYxFDASBgNVBAMMC3BvcnRhbC50ZXN0MIGfMA0GCSqGSIb3DQEBAQUA" +
            "A4GNADCBiQKBgQDmOopWBCvrih9tG0ok65ix86I7xgTmkrc4d3Wk8GnxzPCsoTw9J5HjaSyjlhuNFVI/AWJXxq9zMygJ8isA6SBQ" +
            "UHTyRoahfMqYCkfRNE0O/8ognpy/DtvcrCv/P93Rsh+E2v3mLO3nKeI5eCJuUDXDtky9bCpFjqgMh0y81wjlRQIDAQABo1MwUTAd" +
            "BgNVHQ4EFgQU+oZol6tl6IKTP9QZsbwGm138uDswHwYDVR0jBBgwFoAU+oZol6tl6IKTP9QZsbwGm138uDswDwYDVR0TAQH/BAUw" +
            "AwEB/zANBgkqhkiG9w0BAQsFAAOBgQBDENVGfdHxGvn125HbqMrTp2ggMKWGdVZl7rMJNKoh5DmlZq4K+Rd/UtZJmUbKPpNcq/36" +
            "EeuJXrGsEGvc2dbnaIqiv/aSXhxD6SnVefU554v9HduE5O4Qv9AnJvdlg2dC3gQ03/5h0/elBJvYvIN6lm7w3BJf/5QzULJt6wqr" +
            "UQ==";

        [Fact]
        public void ReadCertificate_UnderHttps_ShowsTheStoredCertificate_AndReportsAnUnknownThumbprint()
        {
            // Only the public certificate is loaded, which is all the form needs to show its
            // names.
            var certificate = new X509Certificate2(Convert.FromBase64String(PortalCertificate));
            // Writing to the local machine's personal store needs rights to that store. The
            // certificate is removed in the finally block, so the store is left as it was even
            // when an assertion fails.
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            try
            {
                using (var run = new ConfigFormRun())
                {
                    run.Field<RadioButton>("radioBtnHttps").Checked = true;
                    run.Set("edtThumbprint", certificate.Thumbprint);
                    run.Click("btnReadCertificate_Click");
                    Assert.Empty(run.Messages);
                    // Issued-to and issued-by both read portal.test because the certificate is
                    // self-signed.
                    Assert.Equal("portal.test", run.Field<Control>("edtIssuedTo").Text);
                    Assert.Equal("portal.test", run.Field<Control>("edtIssuedBy").Text);

                    // For a thumbprint the store does not hold, the form shows the not-read
                    // message and clears the name boxes instead of keeping the previous values.
                    run.Set("edtThumbprint", "00112233445566778899AABBCCDDEEFF00112233");
                    run.Click("btnReadCertificate_Click");
                    Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_CertificateNotRead"), run.LastMessage);
                    Assert.Equal(string.Empty, run.Field<Control>("edtIssuedTo").Text);
                }
            }
            finally
            {
                store.Remove(certificate);
                store.Close();
            }
        }

        [Fact]
        public void BackupFlags_TurningBackupOffClearsAutoSync()
        {
            using (var run = new ConfigFormRun())
            {
                var backup = run.Field<CheckEdit>("chkSaveReportsOnDatabase");
                var autoSync = run.Field<CheckEdit>("chkAutoSyncBackupProcess");
                // Auto-sync is switched on while backup is on, so the later unchecking of backup
                // is what must clear and disable it.
                backup.Checked = true;
                autoSync.Checked = true;
                backup.Checked = false;
                Assert.False(autoSync.Checked);
                Assert.False(autoSync.Enabled);
            }
        }
    }
}
