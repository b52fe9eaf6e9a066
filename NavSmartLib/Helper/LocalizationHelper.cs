using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace NavSmartLib.Helper
{
    /// <summary>
    /// The desktop programs' texts by key. A form's control takes the text of the key
    /// "{form name}_{control field name}" where there is one; keys are matched without regard to case.
    /// </summary>
    public static class LocalizationHelper
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["FrmDbCnfg_xtraTabPage1"] = "Veri Tabanı",
            ["FrmDbCnfg_xtraTabPage2"] = "Yedekleme",
            ["FrmDbCnfg_xtraTabPage3"] = "Web Ayarları",
            ["FrmDbCnfg_xtraTabPage4"] = "ERP Servisi",
            ["FrmDbCnfg_xtraTabPage5"] = "Dorlevel Servisi",
            ["FrmDbCnfg_AttentionReportWillErase"] = "Dikkat: kayıtlı raporlar silinecek.",
            ["FrmDbCnfg_CertificateEmpty"] = "Sertifika parmak izi boş.",
            ["FrmDbCnfg_CertificateNotRead"] = "Sertifika okunamadı.",
            ["FrmDbCnfg_CheckWebSettingsInfo"] = "Web ayarlarını kontrol ediniz.",
            ["FrmDbCnfg_ConfirmToCreateTable"] = "Tablolar oluşturulsun mu?",
            ["FrmDbCnfg_ConnectionFailed"] = "Bağlantı başarısız.",
            ["FrmDbCnfg_ConnectionSucced"] = "Bağlantı başarılı.",
            ["FrmDbCnfg_ConnectionTest"] = "Bağlantı Testi",
            ["FrmDbCnfg_ErpSettingsConnectionFailed"] = "ERP servisine bağlanılamadı.",
            ["FrmDbCnfg_PortEmpty"] = "Port boş.",
            ["FrmDbCnfg_PortNotValid"] = "Port geçerli değil.",
            ["FrmDbCnfg_PortUsing"] = "Port kullanımda.",
            ["FrmDbCnfg_PortsEqual"] = "Portlar aynı.",
            ["FrmDbCnfg_RecordSucced"] = "Kayıt başarılı.",
            ["FrmDbCnfg_TableCreationError"] = "Tablolar oluşturulamadı.",
            ["FrmDbCnfg_TaskCompleted"] = "İşlem tamamlandı.",
            ["FrmDbCnfg_UrlEmpty"] = "Web adresi boş.",
            ["FrmDbCnfg_WebSettingsConnectionFailed"] = "Web ayarları geçersiz.",
            ["FrmDbCnfg_WebSettingsConnectionSuccessed"] = "Web ayarları geçerli."
        };

        /// <summary>The key's text, or the key itself when it has none.</summary>
        public static string localize(string key)
        {
            return Texts.TryGetValue(key, out var text) ? text : key;
        }

        /// <summary>Sets the text of each control field of the form that has a key, hidden ones too.</summary>
        public static void localizeForm(Form form)
        {
            foreach (var field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (field.GetValue(form) is Control control && Texts.TryGetValue(form.Name + "_" + field.Name, out var text))
                    control.Text = text;
            }
        }
    }
}
