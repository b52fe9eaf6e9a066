/*
 * Signs a user in to one of two backends and, on success, leaves the shared AppGlobal state ready
 * for database work. Both methods first initialise the library from the add-in's directory, then
 * run a chain of checks. Any failing check stores a message in errStr and returns false, and true
 * comes only from the final step. The Dorlevel path authenticates through the bridge service and
 * copies the application database settings into the ERP settings; the Tiger path authenticates,
 * then compares licence data with active sessions. Both end with prepareBaseConnection followed by
 * CheckAndUpdateDatabase.
 */
namespace NavSmartXLAddIn
{
    using System;
    using NavSmartLib;
    using NavigatorLibInternal;
    using NavSmartLib.Shared.Models.BridgeService;
    using System.Collections.Generic;
    using NavSmartLib.DbConfig;
    using NavSmartLib.Helper;
    using NavSmartLib.Shared.Models.WrapperModels;

    public class LoginHelper
    {
        /// <summary>
        /// Dorlevel sign-in: the company list must not be empty, the user name must not be blank, and
        /// the backend must accept the credentials before the database settings are copied.
        /// </summary>
        public static bool LoginForDorlevel(bool fromUI, string uNm, string pwd, string[] sirket, string langPrefix, ref string errStr)
        {
            // errStr is cleared first so that each call starts without an earlier message.
            errStr = string.Empty;

            bool loginSuccess = AppGlobal.initTaltarexLib(NaviWebUtils.getXllDirectory());
            // The bridge client is set up before the result of initTaltarexLib is checked, so it
            // is initialised even when that step fails.
            NaviWebUtils.InitializeBridgeServiceClient();

            if (!loginSuccess)
            {
                errStr = LocalizationHelper.localize("NavigatorLogin_NotConfSettingInfo");
                return false;
            }

            if (sirket == null || sirket.Length == 0)
            {
                errStr = "Şirket belirtilmelidir !";
                return false;
            }

            if (string.IsNullOrWhiteSpace(uNm))
            {
                errStr = "Kullanıcı adı belirtilmelidir.";
                return false;
            }

            Result<BridgeLoginResponse> result = NaviWebUtils.LoginUserDorlevel(uNm, pwd, sirket, langPrefix);
            if (result.Succeeded)
            {
                ((ErpInfoDorlevel)AppGlobal.ErpInfo).extendDbInstaceID = NaviWebUtils.GetExtendInstanceID();
                AppGlobal.ErpInfo.loggedinUserNr = result.Data.UserId;
                AppGlobal.ErpInfo.isAdminUser = result.Data.IsAdmin;
                // The ERP database settings are copied from the application database settings, so
                // both point at the same server, database and credentials.
                AppGlobal.ErpInfo.ErpDBInfo.SqlServerName = AppGlobal.appDBInfo.SqlServerName;
                AppGlobal.ErpInfo.ErpDBInfo.DbName = AppGlobal.appDBInfo.DbName;

                AppGlobal.ErpInfo.ErpDBInfo.UserName = AppGlobal.appDBInfo.UserName;
                AppGlobal.ErpInfo.ErpDBInfo.Password = AppGlobal.appDBInfo.Password;

                ((ErpInfoDorlevel)AppGlobal.ErpInfo).AllowedDbNames.AddRange(sirket);

                // User rights are read after the company names have been appended to
                // AllowedDbNames and before the base connection is prepared.
                AppGlobal.ErpInfo.ReadUserRights();

                if (AppGlobal.prepareBaseConnection(ref errStr))
                {
                    // On success the result is whatever CheckAndUpdateDatabase returns, so a
                    // failed database check still gives false, with its own errStr.
                    return DbConfigHelper.CheckAndUpdateDatabase(fromUI, ref errStr);
                }
                else
                {
                    // Puts a localized heading in front of the detail that prepareBaseConnection
                    // left in errStr; the old value is read as a format argument before the
                    // assignment replaces it.
                    errStr = string.Format("{0} {1} {2} {3}", LocalizationHelper.localize("NavigatorLogin_NotConnectedToDatabase"), Environment.NewLine, LocalizationHelper.localize("NavigatorLogin_Detail"), errStr);
                }
            }
            else
            {
                // When the backend rejects the login, its own message is passed through unchanged.
                errStr = result.Message;
            }

            return false;
        }

        public static bool LoginForTiger(bool fromUI, string uNm, string pwd, string langPrefix, ref string errStr)
        {
            errStr = string.Empty;

            bool loginSuccess = AppGlobal.initTaltarexLib(NaviWebUtils.getXllDirectory());

            if (!loginSuccess)
            {
                errStr = LocalizationHelper.localize("NavigatorLogin_NotConfSettingInfo");
                return false;
            }

            if (NaviWebUtils.loginUserLogo(uNm, pwd, langPrefix, ref errStr))
            {
                // A false result from getInf ends the login with a localized message.
                if (NaviWebUtils.getInf() == false)
                {
                    errStr = LocalizationHelper.localize("NavigatorLogin_NecessaryInfoNoteRead1");
                    return false;
                }

                // check license
                if (AppGlobal.ErpInfo.licUsrCnt <= 0)
                {
                    errStr = string.Format("{0}{1}License Count : {2}", LocalizationHelper.localize("NavigatorLogin_UserCountNotEnough"), Environment.NewLine, AppGlobal.ErpInfo.licUsrCnt);
                    return false;
                }

                // A value of -1 or less signals that the session count could not be read, not a
                // real count.
                int activeConnCount = MasterErpHelper.getActiveConnCount();
                if (activeConnCount <= -1)
                {
                    errStr = LocalizationHelper.localize("NavigatorLogin_NecessaryInfoNoteRead2");
                    return false;
                }

                // The seat check runs only outside agent service mode. With licUsrCnt 5, 5 active
                // sessions leave 0 free and are refused, while 4 leave 1 and pass.
                if (AppGlobal.agentServiceMode == false)
                {
                    if (AppGlobal.ErpInfo.licUsrCnt - activeConnCount <= 0)
                    {
                        errStr = string.Format("{0}{1}License Count : {2}{1}Active Session Count : {3}", LocalizationHelper.localize("NavigatorLogin_OverUserLimitation"), Environment.NewLine, AppGlobal.ErpInfo.licUsrCnt, activeConnCount);
                        return false;
                    }
                }

                if (AppGlobal.prepareBaseConnection(ref errStr))
                {
                    if (DbConfigHelper.CheckAndUpdateDatabase(fromUI, ref errStr))
                    {
                        // User rights are read only after the database check has passed; a failure
                        // here returns false even though the connection is already prepared.
                        if (NaviWebUtils.getUserRights() == false)
                        {
                            errStr = LocalizationHelper.localize("NavigatorLogin_NecessaryInfoNoteRead1");
                            return false;
                        }

                        return true;
                    }
                    else
                    {
                        // The fallback text is set only when CheckAndUpdateDatabase left errStr
                        // empty, so a more specific message is kept.
                        if (string.IsNullOrEmpty(errStr))
                        {
                            errStr = "CheckAndUpdateDatabase failed !" ;
                        }
                    }
                }
                else
                {
                    errStr = string.Format("{0} {1} {2} {3}", LocalizationHelper.localize("NavigatorLogin_NotConnectedToDatabase"), Environment.NewLine, LocalizationHelper.localize("NavigatorLogin_Detail"), errStr);
                }
            }
            else
            {
                // As above, a message set by loginUserLogo takes precedence over the generic
                // fallback.
                if (string.IsNullOrEmpty(errStr))
                {
                    errStr = "loginUserLogo failed !";
                }
            }

            return false;
        }
    }
}
