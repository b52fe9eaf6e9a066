/*
 * Maps spreadsheet function names to method names, passing any name that has no entry through
 * unchanged.
 */
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DorlevelFunctionsMap : IBridgeFunctionsMap
    {
        /// <summary>
        /// Built anew and empty on every read, so for now every name passes through GetMethodName
        /// unchanged.
        /// </summary>
        public Dictionary<string, string> Functions =>
            new Dictionary<string, string>()
            {
            };

        public string GetMethodName(string functionName)
        {
            if (!string.IsNullOrEmpty(functionName) && Functions != null && Functions.ContainsKey(functionName))
                return Functions[functionName];
            //protection for non-osb managed functions, e.g. "ABS".
            return functionName;
        }
    }
}
