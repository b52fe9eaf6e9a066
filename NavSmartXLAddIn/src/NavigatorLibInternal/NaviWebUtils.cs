/*
 * Connects the Excel add-in to two back ends. One is a named-pipe server, reached at the machine
 * named in ms_SessionInfo.NavigatorURL, that takes XML method calls. The other is an HTTP bridge
 * service reached through BridgeClientHelper. The static ms_SessionInfo holds the session ID,
 * language and login flag for both paths, so initialize must run before any call that touches it,
 * and InitializeBridgeServiceClient must run before the bridge methods. A pipe call runs from
 * executeRemoteXMLMethod to getXMLRequestResultByIPC and prepareRequestDocument, which turns the
 * parameters into XML and expands $cell references from the worksheet; the length-prefixed UTF-16
 * reply is then parsed, checked by hasError and turned into a scalar or a 2-D array by
 * resultSet2Array. The login helpers on both paths store the session and switch the thread culture
 * to the chosen language.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.IO.Compression;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using NavigatorLib;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;
using System.Data;
using ExcelDna.Integration;
using System.Net.Http;
using System.Net.Http.Headers;
using NavSmartLib;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Helper;
using NavSmartXLAddIn.BridgeHelper;
using System.Linq;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Net.NetworkInformation;

namespace NavigatorLibInternal
{
    public partial class NaviWebUtils
    {
        /// <summary>
        /// Session shared by both transports: initialize creates it, the login methods fill it, and
        /// the pipe and bridge calls read it. Methods that dereference it throw if initialize has
        /// not run yet.
        /// </summary>
        private static NaviSessionInfo ms_SessionInfo;
        /// <summary>
        /// Set of method names that executeRemoteXMLMethod lets through without a login, built on
        /// first use; only its keys are consulted.
        /// </summary>
        private static Hashtable ms_InternalMethods;
        /// <summary>
        /// Created on first use by initializeNumberFormater and used to write and parse
        /// floating-point values with '.' as the decimal separator, whatever the thread culture is.
        /// </summary>
        private static System.Globalization.NumberFormatInfo ms_NumberFormatInfo;
        /// <summary>
        /// Windows session ID of this process as text; it is computed on the first pipe call and
        /// then appended to the pipe name on every later call.
        /// </summary>
        private static string ms_CurrentSessionId;
        /// <summary>
        /// Set by initialize from its appPath argument and returned unchanged by getXllDirectory.
        /// </summary>
        private static string ms_xllDirectory;

        /// <summary>
        /// One set per thread of the cell keys (upper-cased column plus row, such as C21) that
        /// fillReferenceParams is expanding at the moment; it keeps a cell that refers back to
        /// itself from recursing without end. Because the field is thread-static, it is created on
        /// first use in each thread rather than by an initializer.
        /// </summary>
        [ThreadStatic]
        private static System.Collections.Generic.HashSet<string> ms_ResolvingCells;

        /// <summary>
        /// Bridge client used by the Dorlevel login methods, GetExtendInstanceID and
        /// ExecuteFunction; it stays null until InitializeBridgeServiceClient runs.
        /// </summary>
        private static BridgeClientHelper dorlevelBridgeClient;

        /// <summary>
        /// Compared byte for byte by ArrStartWith with the start of a pipe reply body, to choose
        /// the multi-read path in readPipeResponseStr.
        /// </summary>
        private static byte[] delphiPipeBlockStart = new byte[] { 16, 0, 0, 0, 77, 65, 71, 67, 83, 84, 77, 66, 77, 65, 71, 67 };
        private static byte[] delphiPipeBlockEnd = new byte[] { 16, 0, 0, 0, 77, 65, 71, 67, 69, 84, 77, 66, 77, 65, 71, 67 };

        /// <summary>
        /// Language code stored at login, or an empty string before initialize has created the
        /// session.
        /// </summary>
        public static string getLang()
        {
            if (ms_SessionInfo != null)
            {
                return ms_SessionInfo.Language;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// User number stored in the session by getInf, or 0 when no session exists yet.
        /// </summary>
        public static int getUserNr()
        {
            if (ms_SessionInfo != null)
            {
                return ms_SessionInfo.UserNr;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Time of the last login prompt shown by checkLogin. Because it starts at class load,
        /// calls that need a login within the first two seconds are refused without a prompt.
        /// </summary>
        private static DateTime ms_LastLogin = DateTime.Now;

        private static System.Net.Http.HttpClient GetHttpClient()
        {
            string IPorAddress = AppGlobal.appDBInfo.Address;
            int port = Convert.ToInt32(AppGlobal.appDBInfo.ErpBridgeServicePort);

            string bridgeUrl = string.Format("http://{0}:{1}", IPorAddress, port);
            var httpClient = new System.Net.Http.HttpClient
            {
                BaseAddress = new Uri(bridgeUrl)
            };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return httpClient;
        }

        /// <summary>
        /// Returns the session object itself, or null before initialize has run.
        /// </summary>
        public static object GetSessionInfo()
        {
            if (ms_SessionInfo != null)
            {
                return ms_SessionInfo;
            }

            return null;
        }

        public static string getXllDirectory()
        {
            return ms_xllDirectory;
        }

        /// <summary>
        /// Replaces any earlier session with a new one, which discards its login state and session
        /// ID. The login dialog opens only when the caller asks for it, the SHOW_LOGIN_FORM
        /// constant allows it, and Excel's UserControl reports that a user, not automation,
        /// controls the application.
        /// </summary>
        public static void initialize( string appPath, bool showLoginForm )
        {
            ms_xllDirectory = appPath;

            ms_SessionInfo = new NaviSessionInfo();

            if (showLoginForm)
            {
                if (TorvezaNavigatorConstants.SHOW_LOGIN_FORM)
                {
                    Excel.Application app = (Excel.Application)ExcelDnaUtil.Application;
                    if (app.UserControl)
                    {
                        using (NavigatorLogin frm = new NavigatorLogin())
                        {
                            frm.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run after AppGlobal.appDBInfo holds the bridge address and port, because
        /// GetHttpClient reads them at this moment; the client built here is kept for all later
        /// bridge calls.
        /// </summary>
        public static void InitializeBridgeServiceClient()
        {
            dorlevelBridgeClient = new BridgeClientHelper(new BridgeServiceClient(GetHttpClient()));

        }

        /// <summary>
        /// Compares without regard to case after trimming: " TRUE " gives true, while "1", "yes",
        /// null and "" give false.
        /// </summary>
        public static bool isTrue( string data )
        {
            if ( isEmpty( data ) )
            {
                return false;
            }

            data = data.ToLower().Trim();

            return data.Equals( "true" );
        }

        /// <summary>
        /// Null, empty and whitespace-only strings all count as empty.
        /// </summary>
        public static bool isEmpty( string str )
        {
            if (str == null || str.Trim().Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Two nulls are equal, and a null never equals a string; otherwise string.CompareTo
        /// decides, which compares under the current culture rather than ordinally.
        /// </summary>
        public static bool areEqual( string str1, string str2 )
        {
            if ( str1 == null )
            {
                return str2 == null;
            }
            else if ( str2 == null )
            {
                return str1 == null;
            }

            return str1.CompareTo( str2 ) == 0;
        }

        /// <summary>
        /// Returns Convert.ToInt32 of the text, or defaultVal when the conversion throws. "42"
        /// gives 42, "12.5" and "abc" give defaultVal, and null gives 0 because Convert.ToInt32
        /// maps a null string to 0.
        /// </summary>
        private static int StrToIntDefEx( string value, int defaultVal )
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
 
            }
            return defaultVal;
        }

        /// <summary>
        /// User rights are read only for non-admin users, so getInf must already have set
        /// isAdminUser. A result of false means the read threw; true covers both admins and a
        /// successful read.
        /// </summary>
        public static Boolean getUserRights()
        {
            try
            {
                if (!AppGlobal.ErpInfo.isAdminUser)
                {
                    AppGlobal.ErpInfo.ReadUserRights();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        
        
        /// <summary>
        /// Resets the database and licence flags first (not Oracle, -1 users, no licence), so a
        /// failure leaves those values behind. The licence call is still made when the first reply
        /// is rejected. The result is true only when both replies parse. Needs initialize to have
        /// run, because it writes ms_SessionInfo.UserNr.
        /// </summary>
        public static bool getInf()
        {
            AppGlobal.initLogoDBInfos(string.Empty, string.Empty, string.Empty, string.Empty);

            AppGlobal.ErpInfo.isOracle = false;
            AppGlobal.ErpInfo.licUsrCnt = -1;
            AppGlobal.ErpInfo.licExist = false;

            try
            {
                Boolean bRes = true;

                // The reply is one string split on ";~". Exactly seven fields are accepted, and
                // fields 3, 4, 0 and 1 are passed to initLogoDBInfos in that order.
                object dbCons = executeRemoteXMLMethod(TorvezaNavigatorConstants.SRV_BASIC, "StfCalcLst", new object[] { "A1B1", string.Empty });
                if (dbCons != null && dbCons is string && !string.IsNullOrEmpty((string)dbCons))
                {
                    string[] consFields = ((string)dbCons).Split(new string[] { ";~" }, StringSplitOptions.None);
                    if (consFields != null && consFields.Length == 7 )
                    {
                        AppGlobal.initLogoDBInfos(consFields[3], consFields[4], consFields[0], consFields[1]);

                        AppGlobal.ErpInfo.isOracle = consFields[2] != "2"; // if  = "2" value as SqlServer
                    }
                    else
                    {
                        bRes = false;                        
                    }
                }
                else
                {
                    bRes = false;
                }

                // The licence reply needs at least seven fields. A field that parses to a number
                // above 0 sets its flag; anything else, including text, gives false. The user
                // number comes from field 2 and defaults to 0.
                object licCons = executeRemoteXMLMethod(TorvezaNavigatorConstants.SRV_BASIC, "StfCalcLst2", new object[] { "A1B1", string.Empty });
                if (licCons != null && licCons is string && !string.IsNullOrEmpty((string)licCons))
                {
                    string[] licFields = ((string)licCons).Split(new string[] { ";~" }, StringSplitOptions.None);
                    if (licFields != null && licFields.Length >= 7 )
                    {
                        AppGlobal.ErpInfo.licExist = AppGlobal.StrToIntDef(licFields[0], -1) > 0;
                        AppGlobal.ErpInfo.licUsrCnt = AppGlobal.StrToIntDef(licFields[1], -1);
                        ms_SessionInfo.UserNr = StrToIntDefEx(licFields[2], 0);
                        AppGlobal.ErpInfo.loggedinUserNr = getUserNr();
                        AppGlobal.ErpInfo.isKalemActive = AppGlobal.StrToIntDef(licFields[3], -1) > 0;
                        AppGlobal.ErpInfo.isGO = AppGlobal.StrToIntDef(licFields[4], -1) > 0;
                        AppGlobal.ErpInfo.isAdminUser = AppGlobal.StrToIntDef(licFields[5], -1) > 0;
                        AppGlobal.ErpInfo.isTuikEnabled = false;
                        if (licFields.Length > 7)
                        {
                            AppGlobal.ErpInfo.isTuikEnabled = AppGlobal.StrToIntDef(licFields[6], -1) > 0;
                        }
                    }
                    else
                    {
                        bRes = false;
                    }
                }
                else
                {
                    bRes = false;
                }

                if (bRes)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and reported as false; flags set before it stay as they
                // are.
                logUtil.Error(MethodInfo.GetCurrentMethod().DeclaringType, "getInf", ex);
            }

            return false;
        }

        /// <summary>
        /// Asks the bridge for NGetDBInstanceID under the current bridge instance and session, and
        /// returns the result as text, or an empty string when the call does not succeed.
        /// </summary>
        public static string GetExtendInstanceID()
        {
            var result = dorlevelBridgeClient.Execute(ms_SessionInfo.BridgeInstance, ms_SessionInfo.SessionID, string.Empty, "NGetDBInstanceID", new object[0]);
            if (result.Succeeded)
            {
                return result.Data.Value.ToString();
            }

            return string.Empty;
        }

        
        /// <summary>
        /// Maps the language code to a culture; unknown codes fall back to tr-TR. That culture is
        /// used for the localized error text and, after a successful login, for the thread culture.
        /// For example, "ENUS" gives en-US and "DEDE" gives tr-TR.
        /// </summary>
        public static bool loginUserLogo(string userName, string passWord, string language, ref string errStr)
        {
            bool bRes = false;
            errStr = string.Empty;

            string culture = string.Empty;

            switch (language)
            {
                case "TRTR":
                    culture = "tr-TR";
                    break;

                case "ENUS":
                    culture = "en-US";
                    break;

                case "FAIR":
                    culture = "fa-IR";
                    break;
                case "ARJO":
                    culture = "ar-JO";
                    break;
                case "RURU":
                    culture = "ru-RU";
                    break;
                case "AZAZ":
                    culture = "az-Latn-AZ";
                    break;

                default:
                    culture = "tr-TR";
                    break;
            }


            // An empty user name fails before any pipe traffic, with the message localized in the
            // chosen culture.
            if (isEmpty(userName))
            {
                errStr = LocalizationHelper.localize("Login_EnterUserName", culture);
                return false;
            }

            logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "loginUserLogo.0", null);

            // loginUser is in the list of public methods, so this call skips checkLogin. Errors
            // are not shown in message boxes and come back through errStr. Because the reply is
            // parsed, a simple-type string result arrives as a string.
            object ret = executeRemoteXMLMethod( TorvezaNavigatorConstants.SRV_BASIC, "loginUser", new string[] { userName, passWord, language }, true, true, false, ref errStr );
            if (ret != null)
            {
                logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "loginUserLogo.0.1 response received", null);
            }
            else
            {
                logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "loginUserLogo.0.1 response is null", null);
            }
            logUtil.Debug( MethodInfo.GetCurrentMethod().DeclaringType, "loginUserLogo.1", null );
            string sessionID = null;
            // A result that is not a string, such as null after a failure, leaves bRes false. A
            // string shorter than five characters is rejected as a session ID; the string.Empty
            // returned for an error reply is rejected this way.
            if (ret is string)
            {
                sessionID = (string)ret;
                if (sessionID == null || sessionID.Length < 5)
                {
                     bRes = false;
                }
                else
                {
                    bRes = true;
                }
            }

            // Only a successful login changes the session, AppGlobal.CurrentLanguage and the
            // thread culture; a failed attempt leaves the earlier state unchanged.
            if ( bRes )
            {
                ms_SessionInfo.UserName = userName;
                ms_SessionInfo.Password = passWord;
                ms_SessionInfo.Language = language;
                ms_SessionInfo.LoggedIn = true;

                ms_SessionInfo.SessionID = sessionID;

                AppGlobal.CurrentLanguage = language;

                // The culture is created with useUserOverride false, so the user's regional
                // overrides in the operating system do not change number and date formats.
                Thread.CurrentThread.CurrentCulture = new CultureInfo( culture, false );
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            }

            return bRes;
        }

        public static bool logoutUser(string userName, string passWord, string language, ref string errStr )
        {
            errStr = string.Empty;

            // The message for a missing name or language is fixed text and is not localized
            // through LocalizationHelper.
            if ( isEmpty( userName ) || isEmpty( language ) )
            {
                errStr = "Kullanıcı adı yada dil belirtilmelidir!";
                return false;
            }

            bool bRes = false;
            logUtil.Debug( MethodInfo.GetCurrentMethod().DeclaringType, "logoutUser.0", null );

            object ret = executeRemoteXMLMethod( TorvezaNavigatorConstants.SRV_BASIC, "logoutUser", new string[] { userName, passWord, language }, true, true, false, ref errStr );

            string sessionID = null;
            // A string reply shorter than five characters counts as success here and a longer one
            // as failure; a reply that is not a string, such as null, leaves false.
            if (ret is string)
            {
                sessionID = (string)ret;
                if (sessionID == null || sessionID.Length < 5)
                {
                    bRes = true;
                }
                else
                {
                    bRes = false;
                }
            }

            return bRes;
        }
        /// <summary>
        /// Stores the session ID and bridge instance returned by the bridge, which later bridge
        /// calls pass back. The thread culture becomes tr-TR for "TRTR" and en-US for any other
        /// code, a narrower mapping than loginUserLogo uses. The result is returned whether or not
        /// the login succeeded.
        /// </summary>
        public static Result<BridgeLoginResponse> LoginUserDorlevel(string username, string password,string[] companies, string language)
        {
            var resultData = dorlevelBridgeClient.Login(username, password, companies, language);
            if (resultData.Succeeded)
            {
                ms_SessionInfo.UserName = username;
                ms_SessionInfo.Password = password;
                ms_SessionInfo.Language = language;
                ms_SessionInfo.LoggedIn = true;

                ms_SessionInfo.SessionID = resultData.Data.SessionId;
                ms_SessionInfo.BridgeInstance = resultData.Data.BridgeInstance;

                if (String.Equals(language,"TRTR"))
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR", false);
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                }
            }
            return resultData;
        }

        public static bool logoutUserDorlevel()
        {
            // Uses loggedinUserNr, which getInf sets, and returns the Data flag of the bridge
            // result without checking Succeeded.
            var resultData = dorlevelBridgeClient.Logout(AppGlobal.ErpInfo.loggedinUserNr);
            return resultData.Data;
        }
        public static void logoutCurrentUser()
        {
            // Does nothing when no one is logged in; otherwise it clears the session first and
            // then closes the base connection.
            if (ms_SessionInfo != null && ms_SessionInfo.LoggedIn)
            {
                ms_SessionInfo.clear();

                AppGlobal.closeBaseConnection();
            }
        }

        public static bool checkUserLogin()
        {
            if ( ms_SessionInfo != null && ms_SessionInfo.LoggedIn )
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// True when arr is at least as long as startArr and its first startArr.Length bytes equal
        /// startArr; null or empty inputs give false.
        /// </summary>
        private static bool ArrStartWith( byte[] arr, byte[] startArr )
        {
            bool bRes = false;
            if ( arr != null && arr.Length > 0 && startArr != null && startArr.Length > 0 && arr.Length >= startArr.Length )
            {
                bool matches = true;
                for ( int i = 0; i < startArr.Length; i++ )
                {
                    if ( arr[i] != startArr[i] )
                    {
                        matches = false;
                        break;
                    }
                }

                bRes = matches;
            }

            return bRes;
        }

        /// <summary>
        /// The reply is a 4-byte length in machine byte order followed by that many bytes of UTF-16
        /// text. If one read returns the full length, the bytes are decoded at once. If the first
        /// read returns only a 16-byte block that matches delphiPipeBlockStart, the text is
        /// gathered from further reads until the declared length arrives or a read returns 0, and
        /// the 16 bytes are left out of the text. Any other outcome gives an empty string.
        /// </summary>
        private static string readPipeResponseStr( NamedPipeClientStream clientStream )
        {
            string strRes = string.Empty;
            if ( clientStream != null )
            {
                byte[] mArr = new byte[4];
                // A read of fewer than four bytes, or a length of zero or less, leaves the result
                // empty.
                int count = clientStream.Read( mArr, 0, mArr.Length );
                if ( count == 4 )
                {
                    int num = BitConverter.ToInt32( mArr, 0 );
                    if ( num > 0 )
                    {
                        byte[] rArr = new byte[num];
                        count = clientStream.Read( rArr, 0, rArr.Length );
                        if ( count == num )
                        {
                            strRes = Encoding.Unicode.GetString( rArr );
                        }
                        else if ( count == 16 && ArrStartWith( rArr, delphiPipeBlockStart ) )
                        {
                            MemoryStream ms = new MemoryStream();
                            int total = 0;
                            // For example, a declared length of 100000 filled by reads of 65534
                            // and 34466 bytes reaches the total and ends the loop.
                            while ( total < num )
                            {
                                byte[] arr = new byte[65534];
                                count = clientStream.Read( arr, 0, arr.Length );
                                if ( count > 0 )
                                {
                                    ms.Write( arr, 0, count );
                                    total += count;
                                    if ( total == num )
                                    {
                                        arr = new byte[65534];
                                        count = clientStream.Read( arr, 0, arr.Length );
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            strRes = Encoding.Unicode.GetString( ms.ToArray() );
                        }
                    }
                }
            }

            return strRes;
        }

        /// <summary>
        /// Parses the text as XML. An empty or malformed reply throws XmlException, which
        /// getXMLRequestResultByIPC catches and turns into null.
        /// </summary>
        private static XmlDocument readPipeResponse( string responseStr )
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml( responseStr );
            return document;
        }

        private static XmlDocument readPipeResponse( NamedPipeClientStream clientStream )
        {
            XmlDocument document = null;
            if ( clientStream != null )
            {
                byte[] mArr = new byte[4];
                int count = clientStream.Read( mArr, 0, mArr.Length );
                if ( count == 4 )
                {
                    int num = BitConverter.ToInt32( mArr, 0 );
                    if ( num > 0 )
                    {
                        byte[] rArr = new byte[num];
                        count = clientStream.Read( rArr, 0, rArr.Length );
                        if ( count == num )
                        {
                            string s = Encoding.Unicode.GetString( rArr );

                            document = new XmlDocument();
                            document.LoadXml( s );
                        }
                        else if ( count == 16 && ArrStartWith( rArr, delphiPipeBlockStart ) )
                        {
                            MemoryStream ms = new MemoryStream();
                            int total = 0;
                            while ( total < num )
                            {
                                byte[] arr = new byte[65534];
                                count = clientStream.Read( arr, 0, arr.Length );
                                if ( count > 0 )
                                {
                                    ms.Write( arr, 0, count );
                                    total += count;
                                    if ( total == num )
                                    {
                                        arr = new byte[65534];
                                        count = clientStream.Read( arr, 0, arr.Length );
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            string s = Encoding.Unicode.GetString( ms.ToArray() );

                            document = new XmlDocument();
                            document.LoadXml( s );
                        }
                    }
                }
            }

            return document;
        }

        /// <summary>
        /// Returns null without opening the pipe when the method name or the server name in
        /// NavigatorURL is empty; ms_SessionInfo must already exist.
        /// </summary>
        private static XmlDocument getXMLRequestResultByIPC( string serviceName, string methodName, object[] parameters )
        {
            string responseStr = string.Empty;
            XmlDocument retDoc = null;
            if ( !isEmpty( methodName ) )
            {
                if ( !isEmpty( ms_SessionInfo.NavigatorURL ) )
                {
                    // If building the request fails, it comes back as null and the InnerXml read
                    // below throws inside the try, so the call ends as a logged null result.
                    XmlDocument requestDoc = prepareRequestDocument( serviceName, methodName, parameters );
                    NamedPipeClientStream clientStream = null;
                    try
                    {
                        byte[] arr = Encoding.Unicode.GetBytes( requestDoc.InnerXml );

                        if (ms_CurrentSessionId == null)
                        {
                            // Process.SessionId is the Windows session of this process; caching it
                            // keeps the pipe name the same for the life of the add-in.
                            ms_CurrentSessionId = Convert.ToString(Process.GetCurrentProcess().SessionId);
                        }

                        string currentPipeName = TorvezaNavigatorConstants.PIPE_NAME + ms_CurrentSessionId.Trim();
                        clientStream = new NamedPipeClientStream( ms_SessionInfo.NavigatorURL, currentPipeName, PipeDirection.InOut,
                            PipeOptions.Asynchronous, TokenImpersonationLevel.Anonymous );

                        // TIME_OUT_DURATION is in seconds, and Connect takes milliseconds, hence
                        // the factor of 1000. If no server answers in time, Connect throws a
                        // TimeoutException, which is logged below.
                        clientStream.Connect( TorvezaNavigatorConstants.TIME_OUT_DURATION * 1000 );
                        // ReadMode can only be set once the stream is connected, so this must stay
                        // after Connect.
                        // Message mode and draining exist on Windows pipes only (Mono's are sockets).
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT) clientStream.ReadMode = PipeTransmissionMode.Message;

                        // The request is a 4-byte prefix from BitConverter, in machine byte order,
                        // holding InnerXml.Length, followed by the UTF-16 bytes of the XML, all
                        // sent in one Write.
                        byte[] xArr = BitConverter.GetBytes( requestDoc.InnerXml.Length );
                        MemoryStream ms = new MemoryStream();
                        ms.Write( xArr, 0, xArr.Length );
                        ms.Write( arr, 0, arr.Length );
                        byte[] toSendArr = ms.ToArray();
                        ms.Dispose();

                        clientStream.Write( toSendArr, 0, toSendArr.Length );
                        clientStream.Flush();
                        // Waits until the server has read the whole request before the reply is
                        // read.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT) clientStream.WaitForPipeDrain();

                        responseStr = readPipeResponseStr(clientStream);
                        retDoc = readPipeResponse(responseStr);
                    }
                    catch (Exception ex)
                    {
                        // The log entry records the service, the method and any raw reply text
                        // already read; the caller gets only null.
                        logUtil.Error(MethodInfo.GetCurrentMethod().DeclaringType, "getXMLRequestResultByIPC", ex);
                        string errorCustomMsg = string.Format("**serviceName:{0}**methodName:{1}**response:{2}**", serviceName, methodName, responseStr);
                        logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, string.Format("getXMLRequestResultByIPC{0}", errorCustomMsg), null);
                        retDoc = null;                        

                    }
                    finally
                    {
                        if (clientStream != null)
                        {
                            clientStream.Dispose();
                        }
                    }
                }
            }

            return retDoc;
        }

        /// <summary>
        /// Maps a .NET value to the type name written into the request's DataType attribute.
        /// DateTime becomes Calendar, decimal becomes BigDecimal, and types not listed become
        /// Object.
        /// </summary>
        private static string getDataType( object paramValue )
        {
            if ( paramValue == null )
            {
                return null;
            }

            if (paramValue is bool || paramValue is bool)
            {
                return "Boolean";
            }
            else if (paramValue is string || paramValue is string)
            {
                return "String";
            }
            else if (paramValue is char || paramValue is char)
            {
                return "Char";
            }
            else if (paramValue is int || paramValue is short || paramValue is int || paramValue is long || paramValue is short)
            {
                return "Integer";
            }
            else if (paramValue is long)
            {
                return "Long";
            }
            else if (paramValue is double || paramValue is double)
            {
                return "Double";
            }
            else if (paramValue is float)
            {
                return "Float";
            }
            else if (paramValue is decimal)
            {
                return "BigDecimal";
            }
            else if (paramValue is DateTime)
            {
                return "Calendar";
            }
            else if (paramValue is Array)
            {
                // An array gives "String" as soon as two elements differ in type, and otherwise
                // the name for its first element: {1.5, 2.0} gives Double, {1, "a"} gives String,
                // and an empty array gives null.
                Type type = null;
                Array arr = (Array)paramValue;
                object value = null;
                foreach( object obj in arr )
                {
                    if ( type != null )
                    {
                        if ( type != obj.GetType() )
                        {
                            return "String";
                        }
                        else
                        {
                            type = obj.GetType();
                        }
                    }
                    else
                    {
                        type = obj.GetType();
                        value = obj;
                    }
                }

                return getDataType( value );
            }
            else if (paramValue is Range)
            {
                // A Range with no rows or columns falls through to Object.
                Range range = (Range)paramValue;
                if ( range.Columns.Count > 0 && range.Rows.Count > 0 )
                {
                    // birden fazla hucre gonderilmisse (olusacak olan Array degeri icerisindeki) ilk degere gore bakilir
                    Range theRange = range.Cells[1, 1] as Range;

                    return getDataType( theRange.Value2 );
                }
            }

            return "Object";
        }

        /// <summary>
        /// Null becomes the literal text "null". DateTime uses the fixed format that
        /// getSimpleReturnValue parses back for Calendar. Floating-point types use '.', so 1234.5
        /// is sent as "1234.5" even under tr-TR, where default formatting would give "1234,5". Any
        /// other value is formatted in the current culture.
        /// </summary>
        private static string getSimpleValue( object paramValue )
        {
            if ( paramValue == null )
            {
                return "null";
            }
            else if ( paramValue is DateTime )
            {
                return ( (DateTime)paramValue ).ToString( "yyyy-MM-dd HH:mm:ss" );
            }
            else if ( paramValue is double ||
                paramValue is double || paramValue is decimal ||
                paramValue is decimal || paramValue is float )
            {
                initializeNumberFormater();
                return Convert.ToString( paramValue, ms_NumberFormatInfo );
            }
            else
            {
                return Convert.ToString( paramValue );
            }
        }

        /// <summary>
        /// Arrays and Ranges are flattened into one "|"-separated string, and a Range is read row
        /// by row: a 2×2 range holding 1,2 / 3,4 gives "1|2|3|4".
        /// </summary>
        private static string getParameterValue( object paramValue )
        {
            if ( paramValue is Array )
            {
                Array arr = (Array)paramValue;
                StringBuilder sb = new StringBuilder();
                int counter = 0;
                foreach( object obj in arr )
                {
                    sb.Append( getSimpleValue( obj ) );
                    if ( counter != arr.Length - 1 )
                    {
                        sb.Append( "|" );
                    }

                    counter++;
                }

                return sb.ToString();
            }
            else if (paramValue is Range)
            {
                Range range = (Range)paramValue;
                object value = null;
                StringBuilder sb = new StringBuilder();
                for ( int i = 1; i <= range.Rows.Count; i++ )
                {
                    for ( int j = 1; j <= range.Columns.Count; j++ )
                    {
                        value = ( range.Cells[i, j] as Range ).Value2;
                        sb.Append( getSimpleValue( value ) );
                        // The separator is left out only after the bottom-right cell.
                        if ( i != range.Rows.Count || j != range.Columns.Count )
                        {
                            sb.Append( "|" );
                        }
                    }
                }

                return sb.ToString();                
            }
            else
            {
                return getSimpleValue( paramValue );
            }
        }

        /// <summary>
        /// Builds a MethodCall element with Service, Name and SessionID attributes and one child
        /// per parameter, in parameter order. SessionID is "0" only when there is no session
        /// object. Any exception, including one from a null parameters array, returns null.
        /// </summary>
        private static XmlDocument prepareRequestDocument( string serviceName, string methodName, object[] parameters )
        {
            try
            {
                XmlDocument document = XmlHelper.CreateXmlDocument();
                XmlNode methodRootNode = document.CreateElement( "MethodCall" );
                XmlNode rootNode = document.AppendChild( methodRootNode );

                XmlHelper.CreateAttribute( rootNode, "Service", serviceName );
                XmlHelper.CreateAttribute( rootNode, "Name", methodName );
                XmlHelper.CreateAttribute( rootNode, "SessionID", ( ms_SessionInfo != null ? ms_SessionInfo.SessionID : "0" ) );

                XmlNode aNode = null;
                for ( int i = 0; i < parameters.Length; i++ )
                {
                    object obj = parameters[i];
                    // A filter string becomes a CDATA section instead of a Parameter element. For
                    // example, {"ab", 2.5, new[]{1,2}} gives Parameters with Value "ab" of type
                    // String, "2.5" of type Double, and "1|2" of type Integer with Array="true".
                    if ( !processFilterParams( obj, document, rootNode ) )
                    {

                        aNode = document.CreateElement( "Parameter" );
                        XmlHelper.CreateAttribute( aNode, "Value", getParameterValue( obj ) );

                        XmlHelper.CreateAttribute( aNode, "DataType", getDataType( obj ) );
                        if ( obj is Array || obj is Range )
                        {
                            XmlHelper.CreateAttribute( aNode, "Array", "true" );
                        }

                        rootNode.AppendChild( aNode );
                    }
                }

                return document;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Applies only to strings that contain the literal text "&lt;navi-filters&gt;". Their
        /// $cell references are resolved against the calling sheet before the text is added as
        /// CDATA directly under the root, and true tells the caller to skip the Parameter element.
        /// </summary>
        private static bool processFilterParams( object paramValue, XmlDocument result, XmlNode rootNode )
        {
            if ( paramValue is string )
            {
                string sValue = (string)paramValue;
                string sFilter = string.Format( "<{0}>", "navi-filters" );
                if ( sValue.IndexOf( sFilter ) != -1 )
                {
                    sValue = fillReferenceParams( sValue );
                    XmlCDataSection cDataNode = result.CreateCDataSection( sValue );
                    rootNode.AppendChild( cDataNode );
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Guesses from an Excel number format, lower-cased first: "dd/mm/yyyy", "m/d/yy" and
        /// "yyyy-mm-dd" count as dates, while "#,##0.00" and "General" do not.
        /// </summary>
        private static bool isDate( string numberFormat )
        {
            if ( isEmpty( numberFormat ) )
            {
                return false;
            }

            numberFormat = numberFormat.ToLower();
            return numberFormat.StartsWith( "dd/mm/" ) || numberFormat.StartsWith( "d/m/" ) || numberFormat.StartsWith( "m/d" ) ||
                numberFormat.IndexOf( "yyyy" ) >= 0 || numberFormat.IndexOf( "/yy" ) >= 0 || areEqual(numberFormat, "Date");
        }

        /// <summary>
        /// Reads a cell named by column plus row, such as "C" and "21", from the sheet that
        /// getCallerSheet returns for function calls, or else from Excel's active sheet. It returns
        /// null when there is no sheet or when every round of reads fails.
        /// </summary>
        private static object getCellValue( string colName, string rowNum, bool isFuncCall )
        {
            string cellName = colName + rowNum;

            Excel._Worksheet activeSheet = null;
            int i = 0;
            if ( isFuncCall )
            {
                activeSheet = getCallerSheet();
            }
            else
            {
                Excel.Application app = (Excel.Application)ExcelDnaUtil.Application;
                if ( app != null )
                {
                    activeSheet = app.ActiveSheet;
                }
            }

            object value;
            Range cellRange;
            if ( activeSheet != null )
            {
                while ( i < 3 )
                {
                    cellRange = activeSheet.get_Range( cellName, cellName );
                    if ( cellRange != null )
                    {
                        try
                        {
                            value = cellRange.Value2;
                            // A date-formatted cell holds an OLE Automation serial number, which
                            // is turned into a DateTime and then into the yyyy-MM-dd HH:mm:ss text
                            // that requests use for Calendar values. If this throws, plain Value2
                            // and then Text are tried.
                            if ( value != null && isDate( cellRange.NumberFormat ) )
                            {
                                value = getSimpleValue( DateTime.FromOADate( cellRange.Value2 ) );
                            }

                            return value;
                        }
                        catch
                        {
                        }

                        try
                        {
                            value = cellRange.Value2;
                            return value;
                        }
                        catch
                        {
                        }

                        try
                        {
                            value = cellRange.Text;
                            return value;
                        }
                        catch
                        {
                            // A round in which all three reads fail waits 10 ms before the next;
                            // after the third such round the loop ends and null is returned.
                            i++;
                            Thread.Sleep(10);
                            continue;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return null;
        }

        private static string fillReferenceParams(string strValue)
        {
            return fillReferenceParams(strValue, true);
        }

        /// <summary>
        /// Replaces every $ColRow token, for example $C21, with the value of that cell. The
        /// replacement text is expanded again, so a cell whose text contains a $ reference is
        /// resolved too. A cell that is already being expanded is inserted with its plain value.
        /// </summary>
        private static string fillReferenceParams(string strValue, bool isFuncCall)
        {
            Regex regEx = new Regex("\\$([a-zA-Z]*)([0-9]*)");
            // Matches are taken from the original text, while each replacement is applied to the
            // text as already updated.
            MatchCollection mColl = regEx.Matches(strValue);
            string itemExpression;
            string itemColumn;
            string itemRow;
            string itemValue;
            foreach (Match mat in mColl)
            {
                if (mat.Success)
                {
                    itemExpression = mat.Groups[0].Value; // tum degisken adi orn:$C21'in kendisi
                    itemColumn = mat.Groups[1].Value; // colName orn: $'C21'deki C
                    itemRow = mat.Groups[2].Value; // rowNum orn: $'C21'deki 21
                    // Upper-casing makes $c21 and $C21 the same key.
                    string cellKey = (itemColumn + itemRow).ToUpperInvariant();
                    if (ms_ResolvingCells == null)
                    {
                        ms_ResolvingCells = new System.Collections.Generic.HashSet<string>();
                    }
                    // Add returns false when the cell is already on this thread's expansion path.
                    // For example, if A1 holds "$B1" and B1 holds "$A1", expanding $A1 reaches B1,
                    // whose "$A1" is then filled with A1's plain text "$B1" instead of recursing
                    // again. The finally removes the key even when a read throws, so no stale
                    // entries remain.
                    if (ms_ResolvingCells.Add(cellKey))
                    {
                        try
                        {
                            itemValue = fillReferenceParams(Convert.ToString(getCellValue(itemColumn, itemRow, isFuncCall)), isFuncCall);
                        }
                        finally
                        {
                            ms_ResolvingCells.Remove(cellKey);
                        }
                    }
                    else
                    {
                        itemValue = Convert.ToString(getCellValue(itemColumn, itemRow, isFuncCall));
                    }
                    // Only whole tokens are replaced, so replacing $C2 leaves $C21 untouched.
                    string tokenPattern = Regex.Escape(itemExpression) + (itemRow.Length > 0 ? "(?![0-9])" : "(?![a-zA-Z0-9])");
                    // The MatchEvaluator inserts itemValue literally, whereas a plain replacement
                    // string would treat "$" sequences in cell text as substitution syntax.
                    // Replace changes every occurrence, so a token found twice is fully replaced
                    // at its first match and the second match changes nothing.
                    strValue = Regex.Replace(strValue, tokenPattern, m => itemValue);
                }
            }

            return strValue;
        }

        public static object getSimpleReturnValue( XmlNode resultNode )
        {
            // Reads the Value and DataType attributes of a result node and converts them with the
            // overload below.
            string dataType = XmlHelper.GetAttributeValue(resultNode, "DataType");
            return getSimpleReturnValue( XmlHelper.GetAttributeValue( resultNode, "Value" ), dataType );
        }

        /// <summary>
        /// Returns the string unchanged when either input is empty, when the type is not handled
        /// (such as BigDecimal, Long or Float), or when conversion throws. For example,
        /// ("3.5","Double") gives 3.5 and ("abc","Integer") gives "abc".
        /// </summary>
        public static object getSimpleReturnValue( string strValue, string dataType)
        {
            initializeNumberFormater();

            if ( isEmpty( dataType ) || isEmpty( strValue ) )
            {
                return strValue;
            }

            // ToLower uses the current culture: under tr-TR, "Integer" becomes "ınteger" with a
            // dotless ı, which is why that spelling is accepted too.
            dataType = dataType.Trim().ToLower();

            try
            {
                if ( areEqual( dataType, "string" ) )
                {
                    return strValue;
                }
                else if ( areEqual( dataType, "integer" ) || areEqual( dataType, "ınteger" ) )
                {
                    return Convert.ToInt32( strValue );
                }
                else if ( areEqual( dataType, "boolean" ) )
                {
                    return isTrue( strValue );
                }
                else if ( areEqual( dataType, "double" ) )
                {
                    // Parsed with '.' as the decimal separator whatever the thread culture,
                    // matching how getSimpleValue writes numbers.
                    return Convert.ToDouble( strValue, ms_NumberFormatInfo );
                }
                else if ( areEqual( dataType, "char" ) )
                {
                    return strValue[0];
                }
                else if ( areEqual( dataType, "calendar" ) )
                {
                    // Only text in exactly the yyyy-MM-dd HH:mm:ss format parses, which is the
                    // format getSimpleValue writes.
                    return DateTime.ParseExact( strValue, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture );
                }
            }
            catch
            {
            }

            return strValue;
        }

        private static void initializeNumberFormater()
        {
            // Created once; the same instance serves every later call.
            if ( ms_NumberFormatInfo == null )
            {
                ms_NumberFormatInfo = new NumberFormatInfo();
                ms_NumberFormatInfo.NumberDecimalSeparator = ".";
                ms_NumberFormatInfo.NumberGroupSeparator = ",";
                ms_NumberFormatInfo.CurrencyDecimalSeparator = ".";
                ms_NumberFormatInfo.CurrencyGroupSeparator = ",";
                ms_NumberFormatInfo.PercentDecimalSeparator = ".";
                ms_NumberFormatInfo.PercentGroupSeparator = ",";
            }
        }

        /// <summary>
        /// Converts the reply. A /result-set root with simple-type="true" gives one scalar from its
        /// own Value and DataType. Otherwise each /result-set/row becomes one row of an
        /// object[rows, maxColumns] array, holding the converted column values in document order. A
        /// null document, no rows or any exception gives null.
        /// </summary>
        private static Object resultSet2Array( XmlDocument resultSet )
        {
            try
            {
                if ( resultSet == null )
                {
                    return null;
                }

                XmlNode simpleTypeResultNode = resultSet.SelectSingleNode( "/result-set" );
                bool isSimpleTypeResult = false;
                if ( simpleTypeResultNode != null )
                {
                    string simpleType = XmlHelper.GetAttributeValue(simpleTypeResultNode, "simple-type");
                    if ( simpleType != null )
                    {
                        isSimpleTypeResult = ( simpleType.ToLower().CompareTo( "true" ) == 0 );
                    }

                    if ( isSimpleTypeResult )
                    {
                        return getSimpleReturnValue( simpleTypeResultNode );
                    }
                }

                XmlNodeList nodeList = resultSet.SelectNodes( "/result-set/row" );

                object[] itemArr = null;
                ArrayList childColl = null;
                ArrayList parentColl = new ArrayList();
                if ( nodeList != null )
                {
                    int maxColCnt = 0;
                    int rowCnt = nodeList.Count;
                    if ( rowCnt == 0 )
                    {
                        return null;
                    }

                    foreach ( XmlNode rowNode in nodeList )
                    {
                        childColl = new ArrayList();

                        if ( maxColCnt < rowNode.ChildNodes.Count )
                        {
                            maxColCnt = rowNode.ChildNodes.Count;
                        }

                        foreach ( XmlNode colNode in rowNode )
                        {
                            itemArr = new object[2];

                            itemArr[0] = XmlHelper.GetAttributeValue( colNode, "name" );
                            itemArr[1] = getSimpleReturnValue( colNode );

                            childColl.Add( itemArr );
                        }

                        parentColl.Add( childColl );
                    }

                    // Shorter rows leave their last cells null: rows with 3 and 2 columns give
                    // object[2,3], with [1,2] set to null.
                    object[,] retVal = new object[rowCnt, maxColCnt];
                    int rowIndex = 0;
                    int colIndex = 0;
                    foreach ( ArrayList chCol in parentColl )
                    {
                        colIndex = 0;
                        foreach ( object[] chItem in chCol )
                        {
                            retVal[rowIndex, colIndex] = chItem[1];
                            colIndex++;
                        }

                        rowIndex++;
                    }

                    return retVal;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Returns true when the reply's root is /error. Each non-empty string parameter is removed
        /// from the message before it is localized, so values passed in, such as the user name and
        /// password, do not appear in it. An id that is not a number counts as 0. Exceptions give
        /// false.
        /// </summary>
        private static bool hasError( XmlDocument resultSet, object[] parameters, bool showMessage, string culture, ref string errStr )
        {
            errStr = string.Empty;

            try
            {
                XmlNode errorNode = resultSet.SelectSingleNode( "/error" );
                if ( errorNode != null )
                {
                    string sMsg = XmlHelper.GetAttributeValue( errorNode, "message" );
                    string sErrId = XmlHelper.GetAttributeValue( errorNode, "id" );
                    int errId = 0;
                    try
                    {
                        errId = Convert.ToInt32( sErrId );
                    }
                    catch
                    {
                    }

                    for ( int i = 0; i < parameters.Length; i++ )
                    {
                        if ( parameters[i].GetType() == typeof( string ) && !string.IsNullOrEmpty( (string)parameters[i] ) )
                        {
                            sMsg = sMsg.Replace( (string)parameters[i], string.Empty );
                        }
                    }

                    errStr = LocalizationHelper.localize( sMsg.Trim(), culture );

                    if ( showMessage )
                    {
                        AppGlobal.ShowError( errStr, null );
                    }

                    if ( errId == TorvezaNavigatorConstants.ERR_SESSION_EXPIRED ) // Login veya Password problemi varsa login formu yeniden gosterilir
                    {
                        ms_SessionInfo.clear();
                        using ( NavigatorLogin frm = new NavigatorLogin() )
                        {
                            frm.ShowDialog();
                        }
                    }

                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Shorthand that parses the reply, retries after exceptions and shows error messages.
        /// </summary>
        public static object executeRemoteXMLMethod(string serviceName, string methodName, object[] parameters)
        {
            string errStr = string.Empty;
            return executeRemoteXMLMethod( serviceName, methodName, parameters, true, true, true, ref errStr );
        }

        /// <summary>
        /// True for method names that may run without a login: an empty name or a key of
        /// ms_InternalMethods.
        /// </summary>
        private static bool isPublicMethod( string methodName )
        {
            if ( isEmpty( methodName ) )
            {
                return true;
            }

            if ( ms_InternalMethods == null )
            {
                intializeInternalMethodList();
            }

            return ms_InternalMethods.ContainsKey( methodName );
        }

        /// <summary>
        /// When no one is logged in, a method that needs a login opens the login dialog at most
        /// once every two seconds, counted from ms_LastLogin, and succeeds only if the dialog
        /// leaves the session logged in. Calls inside the two-second window fail without a dialog,
        /// so a burst of recalculations prompts only once.
        /// </summary>
        private static bool checkLogin( string methodName )
        {
            if ( ms_SessionInfo.LoggedIn || isEmpty( methodName ) )
            {
                return true;
            }

            if ( !isPublicMethod( methodName ) )
            {
                if ( ( DateTime.Now - ms_LastLogin ).TotalSeconds > 2 )
                {
                    using ( NavigatorLogin frm = new NavigatorLogin() )
                    {
                        frm.ShowDialog();
                    }

                    ms_LastLogin = DateTime.Now;

                    return ms_SessionInfo.LoggedIn;
                }

                return false;
            }

            return true;
        }

        private static void intializeInternalMethodList()
        {
            // isPublicMethod uses only the keys; the numbers are never read here.
            ms_InternalMethods = new Hashtable();
            ms_InternalMethods.Add( "loginUser", 1 );

            // sistem acilirken calisan fonksiyonlar
            ms_InternalMethods.Add( "getResourceList", 3 );
        }

        /// <summary>
        /// Returns null when the login check fails or an exception ends in failure, and
        /// string.Empty when no reply arrives or the reply is an error. With SHOW_DEBUG_XML on and
        /// a user logged in it returns the raw InnerXml. With parse false it returns the
        /// XmlDocument; otherwise it returns the scalar or 2-D array from resultSet2Array.
        /// Exceptions whose message mentions a timeout return "Request Timeout".
        /// </summary>
        public static object executeRemoteXMLMethod( string serviceName, string methodName, object[] parameters, 
            bool parse, bool retryIfItPossible, bool showErrMsgIfNecessary, ref string errStr )
        {
            errStr = string.Empty;

            if ( !isPublicMethod( methodName ) )
            {
                if ( !checkLogin( methodName ) )
                {
                    return null;
                }
            }

            // The culture for error messages comes from string parameters equal to a language
            // code; the last one found wins, and TRTR or no code at all leaves tr-TR. For example,
            // {"user","pw","ENUS"} gives en-US.
            string culture = "tr-TR";
            try
            {
                XmlDocument resultSet = null;
                for ( int i = 0; i < parameters.Length; i++ )
                {
                    if ( parameters[i].GetType() == typeof( string ) && (string)parameters[i] == "ENUS" )
                    {
                        culture = "en-US";
                    }
                    else if (parameters[i].GetType() == typeof(string) && (string)parameters[i] == "FAIR")
                    {
                        culture = "fa-IR";
                    }
                    else if (parameters[i].GetType() == typeof(string) && (string)parameters[i] == "ARJO")
                    {
                        culture = "ar-JO";
                    }
                    else if (parameters[i].GetType() == typeof(string) && (string)parameters[i] == "RURU")
                    {
                        culture = "ru-RU";
                    }
                    else if (parameters[i].GetType() == typeof(string) && (string)parameters[i] == "AZAZ")
                    {
                        culture = "az-Latn-AZ";
                    }
                }

                resultSet = getXMLRequestResultByIPC( serviceName, methodName, parameters );

                // When REST_TIME_DURATION is above zero, it adds a fixed pause, in milliseconds,
                // after each pipe call.
                if ( TorvezaNavigatorConstants.REST_TIME_DURATION > 0 )
                {
                    Thread.Sleep( TorvezaNavigatorConstants.REST_TIME_DURATION );
                }

                if ( resultSet == null || hasError( resultSet, parameters, showErrMsgIfNecessary, culture, ref errStr ) )
                {
                    return string.Empty;
                }

                if ( TorvezaNavigatorConstants.SHOW_DEBUG_XML && ms_SessionInfo.LoggedIn )
                {
                    return resultSet.InnerXml;
                }
                else
                {
                    if ( !parse )
                    {
                        return resultSet;
                    }

                    return resultSet2Array( resultSet );
                }
            }
            catch ( Exception ex )
            {
                // After an exception, up to RETRY_COUNT new attempts run with retries and message
                // boxes turned off. The first result that is neither null nor "Request Timeout" is
                // returned, and errStr is cleared.
                if ( retryIfItPossible && TorvezaNavigatorConstants.RETRY_COUNT > 0 )
                {
                    object ret = null;
                    for ( int i = 0; i < TorvezaNavigatorConstants.RETRY_COUNT; i++ )
                    {
                        // SHOW_ERROR_MESSAGE parametresine 'false' yollanmasina dikkat! 
                        ret = executeRemoteXMLMethod( serviceName, methodName, parameters, parse, false, false, ref errStr );
                        if ( ret != null && !ret.Equals( "Request Timeout" ) )
                        {
                            errStr = string.Empty;
                            return ret;
                        }
                    }
                }

                // A timeout returns the "Request Timeout" marker instead of null and shows no
                // message.
                if ( ex.Message.ToLower().IndexOf( "timeout" ) >= 0 )
                {
                    return "Request Timeout";
                }

                errStr = LocalizationHelper.localize( ex.Message, culture );
                if ( showErrMsgIfNecessary )
                {
                    AppGlobal.ShowError( errStr, null );
                }

                return null;
            }
        }

        public static object ExecuteFunction(string methodName, params object[] parameters)
        {
            // Calls a named function through the bridge with the current instance and session, and
            // returns its value, or null when the call fails. InitializeBridgeServiceClient must
            // have run first.
            var result = dorlevelBridgeClient.Function(ms_SessionInfo.BridgeInstance, ms_SessionInfo.SessionID, methodName, parameters);

            if (!result.Succeeded)
            {
                return null;
            }

            return result.Data.Value;
        }
    }
}
