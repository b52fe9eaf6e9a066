/*
 * Holds the programs' display texts in one case-insensitive table and looks them up by key. A key
 * with no text comes back as itself, so callers always get something printable. Forms are filled
 * by reflection: each instance field of the form that holds a control is matched to a key built
 * from the form's Name and the field's name. Renaming either a designer field or the form
 * therefore loses its text without any error. The culture argument of the two-argument lookup is
 * accepted but ignored.
 */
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
        /// <summary>
        /// Keys come in two forms. "{form Name}_{field name}" holds texts that localizeForm applies
        /// to controls, and "{owner}_{message}" holds texts that callers fetch through localize; a
        /// few keys, such as ReportList, have no prefix. The table is built once by the static
        /// initializer. Entries are set through the indexer, so a repeated key keeps the last value
        /// instead of throwing as Add would. Under this comparer that includes two keys that differ
        /// only in case.
        /// </summary>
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
            ["FrmDbCnfg_WebSettingsConnectionSuccessed"] = "Web ayarları geçerli.",
            ["ExcelRibbonHelper_Enter"] = "Giriş",
            ["ExcelRibbonHelper_DoEnter"] = "Giriş Yap",
            ["ExcelRibbonHelper_EnterDescDorlevel"] = "Dorlevel kullanıcınızla giriş yapın.",
            ["ExcelRibbonHelper_ReportTask"] = "Raporlar",
            ["ExcelRibbonHelper_NewReport"] = "Yeni Rapor",
            ["ExcelRibbonHelper_NewReportDesc"] = "Aktif sayfaya yeni bir rapor ekler.",
            ["ExcelRibbonHelper_Update"] = "Rapor Düzenle",
            ["ExcelRibbonHelper_UpdateDesc"] = "Çalışma kitabındaki raporları düzenler.",
            ["ExcelRibbonHelper_Refresh"] = "Rapor Yenile",
            ["ExcelRibbonHelper_RefreshDesc"] = "Raporların verilerini yeniler.",
            ["ExcelRibbonHelper_AutoRefresh"] = "Otomatik Yenileme",
            ["ExcelRibbonHelper_FormulaTask"] = "Formüller",
            ["ExcelRibbonHelper_AddFormula"] = "Formül Ekle",
            ["ExcelRibbonHelper_AddFormulaDescDorlevel"] = "Aktif hücreye bir Dorlevel fonksiyonu ekler.",
            ["ExcelRibbonHelper_ManagementTask"] = "Yönetim",
            ["ExcelRibbonHelper_LinkedDBs"] = "Bağlantılı Veritabanları",
            ["ExcelRibbonHelper_LinkedDBsDesc"] = "Bağlantılı veritabanlarını yönetir.",
            ["ExcelRibbonHelper_UDTables"] = "Bağlantılı Tablolar",
            ["ExcelRibbonHelper_UDTablesDesc"] = "Bağlantılı tabloları yönetir.",
            ["ExcelRibbonHelper_DorlevelModels"] = "Dorlevel Modelleri",
            ["ExcelRibbonHelper_LogoModelsDesc"] = "Tanımlı modelleri yönetir.",
            ["ExcelRibbonHelper_UDModels"] = "Kullanıcı Modelleri",
            ["ExcelRibbonHelper_UDModelsDesc"] = "Kullanıcılara ait modelleri yönetir.",
            ["ExcelRibbonHelper_TaskManagement"] = "Görevler",
            ["ExcelRibbonHelper_TaskManagementDesc"] = "Zamanlanmış görevleri yönetir.",
            ["ExcelRibbonHelper_FirmTask"] = "Firma/Dönem",
            ["ExcelRibbonHelper_FirmTransition"] = "Firma/Dönem Aktarma",
            ["ExcelRibbonHelper_FirmTransitionDesc"] = "Raporları başka bir firma ya da döneme aktarır.",
            ["ExcelRibbonHelper_Help"] = "Yardım",
            ["ExcelRibbonHelper_AdminGuide"] = "Yönetici Rehberi",
            ["ExcelRibbonHelper_About"] = "Hakkında",
            ["ExcelRibbonHelper_Logout"] = "Çıkış",
            ["ExcelRibbonHelper_LogoutDesc"] = "Oturumu kapatır.",
            ["ExcelRibbonHelper_WebReportManagementTask"] = "Web Raporları",
            ["ExcelRibbonHelper_DatabaseBackup"] = "Rapor Yedekleri",
            ["ExcelRibbonHelper_WebPublish"] = "Web'de Yayınla",
            ["ExcelRibbonHelper_WebReportManagement"] = "Raporları Yönet",
            ["WizardReportWarning_PleaseConfigureWebSettings"] = "Web ayarlarını NavSmartConfig ile yapınız.",
            ["WizardReportWarning_GetBackupReport"] = "Çalışma kitabının veritabanında yedeği yok; önce kaydediniz.",
            ["AlroNorNavigatorWebService_ServiceNotRunningMessage"] = "Web servisi çalışmıyor.",
            ["WizardReportPage_CannotReadExcelReports"] = "Çalışma kitabının raporları okunamadı.",
            ["WizardReportPage_NoReportsInExcel"] = "Çalışma kitabında rapor yok.",
            ["ExcelMenuHelper_Welcome"] = "Standart modeller henüz oluşturulmamış. Oluşturulsun mu?",
            ["DbModelsFormLogo_TaskCompleted"] = "İşlem tamamlandı.",
            ["DbModelsFormLogo_TaskCompletedWithErrors"] = "İşlem hatalarla tamamlandı.",
            ["DbModelsFormLogo_TaskNotCompleted"] = "İşlem tamamlanamadı.",
            ["NavigatorLogin_lblUserName"] = "Kullanıcı Adı",
            ["NavigatorLogin_lblPassword"] = "Şifre",
            ["NavigatorLogin_lblCompanies"] = "Şirketler",
            ["NavigatorLogin_lblLanguage"] = "Dil",
            ["NavigatorLogin_NotConfSettingInfo"] = "Bağlantı ayarları yapılmamış.",
            ["NavigatorLogin_NotConnectedToDatabase"] = "Veritabanına bağlanılamadı.",
            ["NavigatorLogin_Detail"] = "Ayrıntı:",
            ["NavigatorLogin_NecessaryInfoNoteRead1"] = "Gerekli bilgiler okunamadı.",
            ["NavigatorLogin_NecessaryInfoNoteRead2"] = "Aktif oturum sayısı okunamadı.",
            ["NavigatorLogin_UserCountNotEnough"] = "Lisans kullanıcı sayısı yetersiz.",
            ["NavigatorLogin_OverUserLimitation"] = "Lisans kullanıcı sınırı aşıldı.",
            ["Login_EnterUserName"] = "Kullanıcı adı belirtilmelidir.",
            ["ApplyDialog_Caption"] = "Rapor Yenile",
            ["ApplyDialog_ThisPage"] = "Bu sayfadaki raporlar",
            ["ApplyDialog_AllPages"] = "Çalışma kitabındaki bütün raporlar",
            ["ExcelHelper_SureToContinue"] = "Raporların verileri değişecek. Devam edilsin mi?",
            ["ExcelHelper_Warning"] = "Uyarı",
            ["ExcelMenuHelper_NotCreateReport"] = "Rapor oluşturulamadı.",
            ["ReportList"] = "Rapor Listesi",
            ["EditForm_ThisWorkbookReport"] = "Bu çalışma kitabındaki raporlar",
            ["EditForm_AllReport"] = "Bütün raporlar",
            ["EditForm_EditFormMenuShowUserModel"] = "Kullanıcı Tanımlı Model Göster",
            ["EditForm_EraseQuestion"] = " raporu silinsin mi?",
            ["EditForm_NoErase"] = " raporu bu çalışma kitabında kullanıldığı için silinemez.",
            ["EditForm_ReportErase"] = "Rapor silindi.",
            ["EditForm_Warning"] = "Uyarı",
            ["MainForm_Caption"] = "Rapor",
            ["MainForm_lblReportName"] = "Rapor Adı",
            ["MainForm_lblModel"] = "Model",
            ["MainForm_lblFilter"] = "Filtre",
            ["MainForm_lblResultType"] = "Sonuç",
            ["MainForm_Field"] = "Alan",
            ["MainForm_Selected"] = "Göster",
            ["MainForm_Slicer"] = "Dilimleyici",
            ["MainForm_Pivot"] = "Pivot",
            ["MainForm_PivotChart"] = "Pivot ve Grafik",
            ["MainForm_Table"] = "Tablo",
            ["MainForm_Total"] = "Toplam",
            ["MainForm_ModelName"] = "Model Adı",
            ["MainForm_SelectModel"] = "Bir model seçilmelidir.",
            ["UserModelsDesigner_Caption"] = "Kullanıcı Modeli",
            ["UserModelsDesigner_lblName"] = "Model Adı",
            ["UserModelsDesigner_lblPhysicalName"] = "Tablo / Görünüm",
            ["UserModelsDesigner_lblStoredProc"] = "Saklı Yordam",
            ["UserModelsDesigner_lblOffline"] = "Çevrim dışı",
            ["ExcelFolderSelectionForm_lblSourceFolder"] = "Raporların klasörü",
            ["ExcelFolderSelectionForm_lblDestinationFolder"] = "Hedef klasör",
            ["ExcelFolderSelectionForm_SelectFolders"] = "Var olan iki klasör seçilmelidir.",
            ["TermTransitionForm_FirmTransitionNewModelWarning"] = "Aktarılacak raporlar için yeni model seçilmelidir.",
            ["TermTransitionForm_FirmTransitionInfo"] = "Aktarılacak en az bir rapor işaretlenmelidir.",
            ["TermTransitionForm_FirmTransitionWarning"] = "Yeni model seçilmeyen raporlar aktarılmayacak. Devam edilsin mi?",
            ["TermTransitionForm_FirmTransitionCompleted"] = "Firma/dönem aktarma tamamlandı.",
            ["TermTransitionForm_Warning"] = "Uyarı"
        };

        /// <summary>The key's text, or the key itself when it has none.</summary>
        public static string localize(string key)
        {
            // Null is returned unchanged, since TryGetValue would throw on a null key. Any other
            // unknown key comes back as is: localize("MainForm_Missing") returns
            // "MainForm_Missing", which leaves the entry's absence visible on screen rather than
            // blank. Matching ignores case, so "mainform_caption" finds the MainForm_Caption text.
            return key != null && Texts.TryGetValue(key, out var text) ? text : key;
        }

        /// <summary>The key's text; the texts are in one language, whatever the culture asked for.</summary>
        public static string localize(string key, string culture)
        {
            // Delegates straight to the one-argument overload. The culture string is never read,
            // so every caller sees the same texts whatever it passes, null included.
            return localize(key);
        }

        /// <summary>Sets the text of each control field of the form that has a key, hidden ones too.</summary>
        public static void localizeForm(Form form)
        {
            // Instance fields of the form's own class are listed, public and private alike.
            // GetFields on a derived type does not return private fields declared in base classes,
            // so controls held only there are skipped. Controls created at run time and kept in no
            // field are skipped as well.
            foreach (var field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                // The key joins form.Name, the designer-set name rather than the type name, to the
                // field name. For a form named NavigatorLogin with field lblUserName, the key is
                // NavigatorLogin_lblUserName. Null fields and non-control fields fail the pattern
                // test, and controls without a key keep their designer text. Visibility is not
                // checked, so hidden controls are set too.
                if (field.GetValue(form) is Control control && Texts.TryGetValue(form.Name + "_" + field.Name, out var text))
                    control.Text = text;
            }
        }
    }
}
