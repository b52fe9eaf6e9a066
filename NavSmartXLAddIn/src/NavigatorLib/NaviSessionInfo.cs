/*
 * Holds the state of one user session in plain fields behind get/set properties: user number, user
 * name, password, language, login flag, session ID and bridge instance. No property checks or
 * converts its value. clear() sets the session fields back to their defaults but leaves
 * BridgeInstance and the value stored through NavigatorURL as they were.
 */
namespace NavigatorLib
{
    class NaviSessionInfo
    {
        #region Private Members

        private int m_UserNr;

        private string m_UserName;

        private string m_PassWord;

        private string m_Language;

        private string m_UOD_URI;

        private bool m_LoggedIn;

        /// <summary>
        /// Starts as the string "0" rather than null, and clear() sets it back to "0", so a new
        /// object and a cleared one both report the same SessionID.
        /// </summary>
        private string m_SessionID = "0";

        private string m_BridgeInstance;

        #endregion

        #region Public Methods

        /// <summary>
        /// Nulls the language, password and name, sets LoggedIn to false, the user number to 0 and
        /// the session ID to "0"; m_BridgeInstance and m_UOD_URI are not touched, so they keep
        /// their values across calls.
        /// </summary>
        public void clear()
        {
            m_Language = null;
            m_LoggedIn = false;
            m_PassWord = null;
            m_UserName = null;
            m_SessionID = "0";
            m_UserNr = 0;
        }

        #endregion

        #region Public Getters-Setters
        public int UserNr
        {
            get
            {
                return m_UserNr;
            }
            set
            {
                m_UserNr = value;
            }

        }

        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }

        }

        public string Password
        {
            get
            {
                return m_PassWord;
            }
            set
            {
                m_PassWord = value;
            }

        }

        public string Language
        {
            get
            {
                return m_Language;
            }
            set
            {
                m_Language = value;
            }

        }

        public string NavigatorURL
        {
            get
            {
                return ".";
            }
            set
            {
                m_UOD_URI = value;
            }

        }

        public bool LoggedIn
        {
            get
            {
                return m_LoggedIn;
            }
            set
            {
                m_LoggedIn = value;
            }
        }

        public string SessionID
        {
            get
            {
                return m_SessionID;
            }
            set
            {
                m_SessionID = value;
            }

        }

        public string BridgeInstance
        {
            get
            {
                return m_BridgeInstance;
            }
            set
            {
                m_BridgeInstance = value;
            }

        }
    }


        #endregion
}
