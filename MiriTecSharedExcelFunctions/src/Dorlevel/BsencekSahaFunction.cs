/*
 * Defines the BSENCEK_SAHA formula, which chooses its backend call from its first and third
 * arguments. A third argument found in the fixed numeric list selects "NsenetbilgiNum", and any
 * other selects "NsenetbilgiStr". A first argument of "s" or "c", compared ignoring case, puts
 * "BS" or "BC" ahead of the remaining arguments. Any other first argument returns 0 or an empty
 * string without calling GetFormulaResult.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class BsencekSahaFunction : FunctionBase
    {
        public override string FunctionName => "BSENCEK_SAHA";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: s/c (sıcak/cari)
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: sahaid
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public BsencekSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var p1 = GetParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            // Read as an integer because it is matched against the int list below.
            var p3 = GetIntParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);

            // Third-argument values in this list take the numeric call; for example, 16 goes there
            // and 2 does not.
            var numFieldList = new[] { 1, 16, 17, 23, 24, 25, 26, 27, 36, 37, 40, 41, 42, 50, 51 };

            if (numFieldList.Contains(p3))
            {
                if (p1.ToString().Equals("s", StringComparison.CurrentCultureIgnoreCase))
                    return GetFormulaResult("NsenetbilgiNum", new object[] { "BS", p2, p3, p4 });
                if (p1.ToString().Equals("c", StringComparison.CurrentCultureIgnoreCase))
                    return GetFormulaResult("NsenetbilgiNum", new object[] { "BC", p2, p3, p4 });
                // When the first argument is neither "s" nor "c", the numeric branch answers 0
                // rather than an error.
                return new ParameterValue { NumericValue = 0d };
            }

            if (p1.ToString().Equals("s", StringComparison.CurrentCultureIgnoreCase))
                return GetFormulaResult("NsenetbilgiStr", new object[] { "BS", p2, p3, p4 });
            if (p1.ToString().Equals("c", StringComparison.CurrentCultureIgnoreCase))
                return GetFormulaResult("NsenetbilgiStr", new object[] { "BC", p2, p3, p4 });
            // This is the same fallback for the text branch; for example, a first argument "x"
            // with a third argument 2 yields an empty string.
            return new ParameterValue { TextValue = string.Empty };
        }
    }
}
