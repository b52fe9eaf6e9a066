/*
 * Defines the CARI_SAHA formula, which picks its backend call from the second argument. Values in
 * a fixed integer list go to "NcaribilgiNum" and all others to "NcaribilgiStr", both with the
 * three arguments in declared order.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariSahaFunction : FunctionBase
    {
        public override string FunctionName => "CARI_SAHA";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: xcursor
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: sahaid
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: sicakcarikod
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public CariSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var p1 = GetParameterValue(parameters[0]);
            // Read as an integer so it can be looked up in campNumList.
            var p2 = GetIntParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);

            // Membership in this list is the only thing that separates the numeric call from the
            // text call.
            var campNumList = new[] { 1, 2, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 34, 35, 40, 41, 46, 53, 54, 57, 58, 59, 65, 67, 69, 75, 76, 77, 78, 79, 80, 81, 82, 91, 92, 97, 98, 101, 102, 103 };

            // For example, 21 selects "NcaribilgiNum" and 3 selects "NcaribilgiStr"; unlike
            // BSENCEK_SAHA there is no fallback value, so every input reaches GetFormulaResult.
            var funcName = campNumList.Contains(p2) ? "NcaribilgiNum" : "NcaribilgiStr";

            var result = GetFormulaResult(funcName, new object[] { p1, p2, p3 });
            return result;
        }
    }
}
