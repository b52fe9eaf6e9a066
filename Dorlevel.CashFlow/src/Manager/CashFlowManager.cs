using Dorlevel.CashFlow.Model;
using Dorlevel.CashFlow.Repository;
using Dorlevel.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dorlevel.Utils;

namespace Dorlevel.CashFlow.Manager
{
    /// <summary>
    /// One shared manager serves callers of Instance that pass no session. A caller that passes
    /// a session gets its own manager; the lock object is shared by all managers.
    /// </summary>
    public class CashFlowManager
    {
        /// <summary>
        /// Returns the shared instance of the class, or a manager of its own for a caller that
        /// passes a session.
        /// </summary>
        /// <param name="_DorlevelSession">The _ dorlevel session.</param>
        /// <returns>CashFlowManager.</returns>
        public static CashFlowManager Instance(NetContextInfo _DorlevelSession = null)
        {
            // The first call creates the shared object. Later calls reuse it.
            if (UtiliyExtentions.isNotAssigned(_Instance)) _Instance = new CashFlowManager();  // If _Instance has not yet been instantiated, initalize now.

            // A non-null session replaces the stored one for every later user of the shared
            // instance, and the caller gets its own manager bound to that session. A null
            // session keeps whatever session was stored before.
            if (UtiliyExtentions.isAssigned(_DorlevelSession))
            {
                _Instance.DorlevelSession = _DorlevelSession;
                return new CashFlowManager { DorlevelSession = _DorlevelSession };
            }

            return _Instance;  // Without a session, return the shared _Instance.
        }

        #region Properties

        private static Object _LockObj = new object();

        #endregion

        #region Constructors

        /// <summary>Default constructor with no arguments.</summary>
        public CashFlowManager() { }

        #endregion

        #region Methods

        public List<FinansTempModel> GetDataByDate(DateTime PStartDate, DateTime PEndDate)
        {
            using (CashFlowRepo _CashFlowRepo = new CashFlowRepo(DorlevelSession))
            {
                return _CashFlowRepo.GetDataByDate(PStartDate, PEndDate);
            }
        }

        public List<FinansTempModel> GetTestData()
        {
            using (CashFlowRepo _CashFlowRepo = new CashFlowRepo(DorlevelSession))
            {
                return _CashFlowRepo.GetAll();
            }
        }

        public CashFlowLinkMap GetLinkMapByGuid(string pGuid)
        {
            using (CashFlowLinkMapRepo LinkMapRepository = new CashFlowLinkMapRepo())
            {
                // This reads every link map and filters them in memory. GUID matching is exact and
                // case-sensitive. Returns null when nothing matches.
                return LinkMapRepository.GetAll().Where(x => x.GUID == pGuid).FirstOrDefault();
            }
        }

        public CashFlowDashboard GetDashboardData(CashFlowModel pCashFlowModel)
        {
            CashFlowDashboard _CashFlowDashboard = null;
            using (CashFlowRepo _CashFlowRepo = new CashFlowRepo(DorlevelSession))
            {
                _CashFlowDashboard = _CashFlowRepo.GetDashboardData(pCashFlowModel);

                // The company name is read while the repository is still open, before the using
                // block disposes it.
                _CashFlowDashboard.ReportCompanyName = _CashFlowRepo.GetCompanyDescription();
            }

            // The symbol is fixed and does not follow ActiveCulture.
            _CashFlowDashboard.CurrencySymbol = "₺";
            _CashFlowDashboard.ReportCompanyDBName = DorlevelSession.DbName;
            _CashFlowDashboard.ReportCompanyBrachCode = DorlevelSession.BranchId.ToString();
            _CashFlowDashboard.ReportPeriodTypeInfo = pCashFlowModel.GetReportPeriodTypeInfo();
            _CashFlowDashboard.ReportPeriodType = pCashFlowModel.PeriodType;

            return _CashFlowDashboard;
        }

        /// <summary>
        /// Arranges the culture and language.
        /// </summary>
        /// <param name="pCashFlowModel">The cash flow model.</param>
        public void ArrangeCultureAndLanguage(CashFlowModel pCashFlowModel)
        {
            CultureInfo loCultureInfo = null;

            // Ids 0 to 6 map to cultures. Any other id leaves ActiveCulture unchanged, yet the
            // language pack still falls back to "tr".
            switch (DorlevelSession.LanguageId)
            {
                case 0:
                    loCultureInfo = new CultureInfo("tr-TR");
                    break;

                case 1:
                    loCultureInfo = new CultureInfo("en-US");
                    break;

                case 2:
                    loCultureInfo = new CultureInfo("fa-IR");
                    break;

                case 3:
                    loCultureInfo = new CultureInfo("ru-RU");
                    break;

                case 4:
                    // "az" is a neutral culture with no region, unlike the others.
                    loCultureInfo = new CultureInfo("az");
                    break;

                case 5:
                    loCultureInfo = new CultureInfo("ar-EG");
                    break;

                case 6:
                    loCultureInfo = new CultureInfo("de-DE");
                    break;
            }

            if (UtiliyExtentions.isAssigned(loCultureInfo))
                pCashFlowModel.ActiveCulture = loCultureInfo;

            // arrange langpacks
            pCashFlowModel.Language = GetLangPack(GetLangFileName(DorlevelSession.LanguageId));
        }

        /// <summary>
        /// Gets the name of the lang file.
        /// </summary>
        /// <param name="pLanguageId">The language identifier.</param>
        /// <returns>System.String.</returns>
        private string GetLangFileName(int pLanguageId)
        {
            switch (pLanguageId)
            {
                case 0:
                    return "tr";

                case 1:
                    return "en";

                case 2:
                    return "fa";

                case 3:
                    return "ru";

                case 4:
                    return "az";

                case 5:
                    return "ar";

                case 6:
                    return "de";

                default:
                    // Unknown ids fall back to the Turkish file.
                    return "tr"; ;
            }
        }

        /// <summary>
        /// Prepares the language file.
        /// </summary>
        /// <param name="pLang">The lang.</param>
        public void PrepareLanguageFile(string pLang)
        {
            try
            {
                // Writes are serialized on a lock shared by all managers, so two callers cannot
                // interleave delete and create on the same file.
                lock (_LockObj)
                {
                    // The file name comes from the session's language, not from pLang. pLang is
                    // only the file content. The path is relative to the process working
                    // directory.
                    string loRootPath = Path.Combine(".", "WebRoot", "CashFlow", "language", GetLangFileName(DorlevelSession.LanguageId) + ".json");

                    if (File.Exists(loRootPath))
                    {
                        File.Delete(loRootPath);
                    }

                    // Create a file to write to.
                    using (FileStream fs = File.Create(loRootPath))
                    {
                        // Escaped quotes (\") become plain quotes before the text is written.
                        byte[] info = new UTF8Encoding(true).GetBytes(pLang.Replace("\\\"", "\""));

                        fs.Write(info, 0, info.Length);

                        fs.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures are only printed. The caller is not told the file was not written.
                Console.WriteLine(exp.ToString());
            }
        }

        /// <summary>
        /// Gets the lang pack.
        /// </summary>
        /// <returns>System.Object.</returns>
        private Object GetLangPack(string pLangCode)
        {
            string loRootPath = Path.Combine(".", "WebRoot", "CashFlow", "language", pLangCode + ".json");
            try
            {
                using (StreamReader r = File.OpenText(loRootPath))
                {
                    string json = r.ReadToEnd();
                    // JObject.Parse needs a JSON object at the top level. An array or invalid text
                    // ends in the catch block.
                    return JObject.Parse(json);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.ToString());
                // A missing or unreadable file gives a null Language, not an exception.
                return null;
            }
        }

        /// <summary>
        /// Gets the link map.
        /// </summary>
        /// <param name="pLink">The link.</param>
        /// <returns>Dorlevel.CashFlow.Model.CashFlowLinkMap.</returns>
        public CashFlowLinkMap GetLinkMap(string pLink)
        {
            CashFlowLinkMap _CashFlowLinkMap = new CashFlowLinkMap();
            using (CashFlowLinkMapRepo LinkMapRepository = new CashFlowLinkMapRepo())
            {
                // Every call makes a new GUID, so the same link stored twice gets two separate
                // entries.
                _CashFlowLinkMap.GUID = Guid.NewGuid().ToString();
                // Only the exact, case-sensitive text "&IsFromDorlevel=true" is removed, wherever
                // it appears.
                _CashFlowLinkMap.Link = pLink.Replace("&IsFromDorlevel=true", "");
                // The map returned by Insert replaces the local one.
                _CashFlowLinkMap = LinkMapRepository.Insert(_CashFlowLinkMap);
            }

            return _CashFlowLinkMap;
        }

        #endregion
        #region Fields

        private NetContextInfo DorlevelSession = null;
        private static CashFlowManager _Instance = null;

        #endregion
    }
}
