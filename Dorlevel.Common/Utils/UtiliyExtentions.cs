using System;

namespace Dorlevel.Utils
{
    /// <summary>
    /// Small helpers and the facts of this Dorlevel installation. The installation facts come from
    /// the environment: DORLEVEL_CUSTOMER_ID, DORLEVEL_INTERNAL_LIC (true/false), DORLEVEL_PROGRAM_DIR
    /// (else the folder the host runs from) and DORLEVEL_VIDEO_SERVICE (the video service's address).
    /// </summary>
    public static class UtiliyExtentions
    {
        /// <summary>
        /// The format dates are kept in as task parameter values, e.g. 05.03.2024 14:30:00.
        /// </summary>
        public static string DateFormatString = "dd.MM.yyyy HH:mm:ss";

        public static bool isAssigned(this object pObject)
        {
            return pObject != null;
        }

        public static bool isNotAssigned(this object pObject)
        {
            return pObject == null;
        }

        public static string GetCustomerID()
        {
            return Environment.GetEnvironmentVariable("DORLEVEL_CUSTOMER_ID") ?? "";
        }

        public static bool IsInternalLic()
        {
            bool.TryParse(Environment.GetEnvironmentVariable("DORLEVEL_INTERNAL_LIC"), out bool internalLic);
            return internalLic;
        }

        public static string GetDorlevelProgramDizin()
        {
            return Environment.GetEnvironmentVariable("DORLEVEL_PROGRAM_DIR") ?? AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// The video service's address when one is set, else null.
        /// </summary>
        public static string GetVideoServiceAddress()
        {
            return Environment.GetEnvironmentVariable("DORLEVEL_VIDEO_SERVICE");
        }
    }
}
