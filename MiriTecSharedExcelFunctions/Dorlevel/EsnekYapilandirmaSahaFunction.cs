/*
 * Evaluates the ESNEK_YAPILANDIRMA_SAHA cell formula. EvaluateFunction reads the code, the field
 * number and the company, checks the field number, and only then calls GetFormulaResult from
 * FunctionBase with the "NesnekbilgiStr" bridge method.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_YAPILANDIRMA_SAHA, which returns one text field of a
    /// configuration code; fields outside 1 to 14 give empty text without a bridge call.
    /// </summary>
    public class EsnekYapilandirmaSahaFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_YAPILANDIRMA_SAHA";

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public EsnekYapilandirmaSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var yapkod = GetParameterValue(parameters[0]);
            // sira is the only argument read through GetIntParameterValue, because the range check
            // below compares it with integers.
            var sira = GetIntParameterValue(parameters[1]);
            var sirket = GetParameterValue(parameters[2]);
            // Enumerable.Range(1, 14) yields 1 through 14 inclusive. A field number of 14 reaches
            // the bridge, while 0 or 15 does not.
            if (Enumerable.Range(1, 14).Contains(sira))
                return GetFormulaResult("NesnekbilgiStr", yapkod, sira, sirket);
            // An out-of-range field gives an empty text value, not an error.
            return new ParameterValue { TextValue = string.Empty };
        }
    }
}
