/*
 * Exposes the spreadsheet function MSENCEK_CIROTUT, which takes seven value arguments. It converts
 * each one through FunctionBase helpers and hands them, in order, to GetFormulaResult under the
 * name "Nmsccirotut", returning whatever that call yields.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Helpers;
using DevExpress.Spreadsheet.Functions;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekCirotutFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_CIROTUT";

        /// <summary>
        /// Seven entries, one for each index read in EvaluateFunction; a new array is built every
        /// time the property is read.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo (ParameterType.Value), 
            new ParameterInfo (ParameterType.Value), 
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value)
        };

        public MsencekCirotutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {   
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            // The fifth argument is the only one read through GetIntParameterValue; the rest go
            // through GetParameterValue.
            var param5 = GetIntParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);

            // The values are passed by position, so this argument order must stay in step with the
            // reads above.
            var result = GetFormulaResult("Nmsccirotut", param1, param2, param3, param4, param5, param6, param7);

            return result;
        }
    }
}
