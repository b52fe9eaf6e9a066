/*
 * Defines the _FIRMINFO spreadsheet function, which takes two cell references. It converts the
 * first as an integer and the second through the general helper, then returns GetFormulaResult's
 * value for the pair.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class FirmInfoFunction : FunctionBase
    {
        public override string FunctionName => "_FIRMINFO";

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Reference), //Kimden
                new ParameterInfo(ParameterType.Reference) //Bilgi Tipi
            };

        public FirmInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The list is indexed directly, so both positions are read without checking the count.
            var kimden = GetIntParameterValue(parameters[0]);

            var bilgi_Tipi = GetParameterValue(parameters[1]);

            // The two values go to GetFormulaResult in declared order.
            var result = GetFormulaResult(kimden, bilgi_Tipi);

            return result;
        }


    }
}
