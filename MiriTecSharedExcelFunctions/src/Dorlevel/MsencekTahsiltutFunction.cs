/*
 * Exposes MSENCEK_TAHSILTUT, a seven-argument spreadsheet function that converts its arguments
 * with FunctionBase helpers and forwards them in order to GetFormulaResult under "Nmsctahsiltut".
 * It has the same shape as MSENCEK_CIROTUT and MSENCEK_TEMTUT: the same number of arguments and an
 * integer conversion on the fifth, with only the formula name differing.
 */
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekTahsiltutFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_TAHSILTUT";

        /// <summary>
        /// Seven value parameters, one for each index read in EvaluateFunction; the property builds
        /// a new array every time it is read.
        /// </summary>
        public override DevExpress.Spreadsheet.Functions.ParameterInfo[] FunctionParameters => new DevExpress.Spreadsheet.Functions.ParameterInfo[]
        {
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value)
        };

        public MsencekTahsiltutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Reads indices 0 to 6 directly, so the parameter list must hold at least seven entries.
        /// </summary>
        public override DevExpress.Spreadsheet.Functions.ParameterValue EvaluateFunction(IList<DevExpress.Spreadsheet.Functions.ParameterValue> parameters, DevExpress.Spreadsheet.Functions.EvaluationContext context)
        {
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            // The fifth argument goes through GetIntParameterValue; the others go through
            // GetParameterValue.
            var param5 = GetIntParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);

            // The formula name comes first, then the seven values in sheet order.
            var result = GetFormulaResult("Nmsctahsiltut", param1, param2, param3, param4, param5, param6, param7);

            return result;
        }
    }
}
