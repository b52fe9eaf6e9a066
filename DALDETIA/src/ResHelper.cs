/*
 * Looks up a named string in the assembly's resources without regard to case, and returns an empty
 * string for a null or empty name or when the lookup throws.
 */
using System.Globalization;

namespace DALDETIA
{
    public static class ResHelper
    {
        public static string getRes(string resName)
        {
            try
            {
                if (!string.IsNullOrEmpty(resName))
                {
                    string strResName = resName.ToLower(new CultureInfo("en-US"));
                    // This flag is set on the shared, cached manager, so it also affects every
                    // later lookup made through Resources.
                    DALDETIA.Properties.Resources.ResourceManager.IgnoreCase = true;
                    // A name with no matching resource yields null here, not the empty string.
                    return DALDETIA.Properties.Resources.ResourceManager.GetString(strResName);
                }
            }
            catch { }
            return string.Empty;
        }
    }
}
