/*
 * Turns a function name into help text: the map supplies the resource name, then the project
 * resources are read ignoring case.
 */
using System.Text;

namespace EXTEND_T
{
    public static class ResHelper
    {
        public static string getRes(string resName)
        {
            try
            {
                if (!string.IsNullOrEmpty(resName))
                {
                    string tResName = DorlevelHelpMap.getHelpResName(resName);
                    EXTEND_T.Properties.Resources.ResourceManager.IgnoreCase = true;
                    // GetString yields null for a missing resource; exceptions are swallowed,
                    // giving an empty string.
                    return EXTEND_T.Properties.Resources.ResourceManager.GetString(tResName);
                }
            }
            catch
            {

            }
            return string.Empty;

        }

    }
}
