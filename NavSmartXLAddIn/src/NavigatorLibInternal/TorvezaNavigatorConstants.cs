/*
 * Holds process-wide static values that other code reads by name: the bridge executable name,
 * display and debug switches, timeout, rest and retry settings, module service names, filter
 * names, a pipe name, an error code and a version string. Most fields are static readonly or const
 * and cannot change after start-up, but the switches, timing values and pipe name are plain
 * statics that any code can reassign for the whole process.
 */
namespace NavigatorLibInternal
{
    class TorvezaNavigatorConstants
    {
        public static readonly bool DEBUG = true;

        public static readonly string BRIDGE_EXE = "ExtBridge.exe";

        /// <summary>
        /// These two switches are not readonly, so any caller can flip them at runtime, and every
        /// later reader in the process sees the new value.
        /// </summary>
        public static bool SHOW_LOGIN_FORM = true;

        public static bool SHOW_DEBUG_XML = false;

        /// <summary>
        /// These three are mutable statics as well; the trailing comments give the units: seconds
        /// for the two durations and a plain count for retries.
        /// </summary>
        public static int TIME_OUT_DURATION = 10; //10 sec.

        public static int REST_TIME_DURATION = 0; //0 sec.

        public static int RETRY_COUNT = 0; //Retry count on error.

        public static readonly string SRV_BASIC = "BSC";

        public static readonly string SRV_FILTER = "FLT_SRV";

        public static readonly string GL_SERVICE = "GLModuleService";

        public static readonly string LO_SERVICE = "LOModuleService";

        public static readonly string EM_SERVICE = "EMModuleService";

        public static readonly string PR_SERVICE = "PRModuleService";

        public static readonly string LM_SERVICE = "LMModuleService";

        public static readonly string VM_SERVICE = "VMModuleService";

        public static readonly string TM_SERVICE = "TMModuleService";

        public static readonly string AP_SERVICE = "APModuleService";

        public static readonly string PC_SERVICE = "PCModuleService";

        public static readonly string MM_SERVICE = "MMModuleService";

        public static readonly string AM_SERVICE = "AMModuleService";

        public static readonly string FI_SERVICE = "FIModuleService";

        public static readonly string MR_SERVICE = "MRModuleService";

        public static readonly string DE_SERVICE = "DEModuleService";

        public static readonly string CA_SERVICE = "CAModuleService";

        public static readonly string FT_SERVICE = "FTModuleService";

        public static readonly string PM_SERVICE = "PMModuleService";

        public static readonly string PJ_SERVICE = "PJModuleService";

        public static readonly string BU_SERVICE = "BUModuleService";

        public static readonly string CUSTOM_CALL = "executeCustomMethod";

        /// <summary>
        /// These are const, unlike the readonly fields above, so the compiler copies the values
        /// into every caller; changing them means rebuilding the code that uses them.
        /// </summary>
        public const string FLT_LIST = "navi-filters";

        public const string FLT_FILTER = "filter";

        public const string FLT_ID = "id";

        public const string FLT_TYPE = "type";

        public const string FLT_VALUE = "value";

        /// <summary>
        /// Static but not readonly, so the pipe name can be reassigned while running.
        /// </summary>
        public static string PIPE_NAME = "DORLEVEL_EXTEND";

        public const int ERR_SESSION_EXPIRED = 1001;

        public static readonly string VERSION_TEXT = "v.2.15.2.0 (21.05.12)";

    }
}
