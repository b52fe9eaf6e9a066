/*
 * Exposes MSENCEK_NO, a seven-argument spreadsheet function that converts its inputs with
 * FunctionBase helpers and returns the result of GetFormulaResult for "Nmsclistno".
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Helpers;
using DevExpress.Spreadsheet.Functions;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekNoFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_NO";

        /// <summary>
        /// Seven value parameters, matching the seven indices read below.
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

        public MsencekNoFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) 
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // In this function the integer conversion applies to the first argument, unlike the
            // other Dorlevel functions; the remaining six are read with GetParameterValue.
            var param1 = GetIntParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            var param5 = GetParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);

            // The value from GetFormulaResult goes back to the caller as is, with no further
            // checks or conversion here.
            var result = GetFormulaResult("Nmsclistno", param1, param2, param3, param4, param5, param6, param7);

            return result;
        }
    }
}
