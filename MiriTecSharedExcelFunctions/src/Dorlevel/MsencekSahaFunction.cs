/*
 * Exposes MSENCEK_SAHA, a four-argument spreadsheet function that chooses a formula name and a
 * prefix before calling GetFormulaResult. The third argument, read as an integer, selects
 * "NsenetbilgiNum" for values 1 to 14 and "NsenetbilgiStr" for any other value. The first
 * argument, matched case-insensitively against "s" or "c", selects the prefix "MS" or "MC". Any
 * other first argument gives a fallback instead: numeric 0 on the numeric path and empty text on
 * the text path.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Helpers;
using DevExpress.Spreadsheet.Functions; 

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekSahaFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_SAHA";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
        };

        public MsencekSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetIntParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);

            // A fixed set of the values 1 through 14 that take the numeric call; 0, negative
            // numbers and values of 15 and up take the text path.
            var numFieldList = new int[]
            {
                1,2,3,4,5,6,7,8,9,10,11,12,13,14
            };

            if (numFieldList.Contains(param3))
            {
                // The match uses current-culture, case-insensitive rules, so "S" and "s" both
                // count; for example, "S" with a third argument of 5 calls NsenetbilgiNum with
                // "MS", param2, 5 and param4.
                if (param1.ToString().Equals("s", StringComparison.CurrentCultureIgnoreCase))
                {
                    return GetFormulaResult("NsenetbilgiNum", "MS", param2, param3, param4);
                }
                else if (param1.ToString().Equals("c", StringComparison.CurrentCultureIgnoreCase))
                {
                    return GetFormulaResult("NsenetbilgiNum", "MC", param2, param3, param4);
                }

                // The first argument is neither "s" nor "c": a numeric zero is returned without
                // calling GetFormulaResult.
                return new DevExpress.Spreadsheet.Functions.ParameterValue()
                {
                    NumericValue = 0
                };
            }
            else
            {
                if (param1.ToString().Equals("s", StringComparison.CurrentCultureIgnoreCase))
                {
                    return GetFormulaResult("NsenetbilgiStr", "MS", param2, param3, param4);
                }
                else if (param1.ToString().Equals("c", StringComparison.CurrentCultureIgnoreCase))
                {
                    return GetFormulaResult("NsenetbilgiStr", "MC", param2, param3, param4);
                }

                // Same fallback for the text path, but as an empty string, so the kind of fallback
                // value follows the branch taken.
                return new DevExpress.Spreadsheet.Functions.ParameterValue()
                {
                    TextValue = string.Empty
                };
            }            
        }
    }
}
