/*
 * Exposes MSENCEK_TEMTUT, a seven-argument spreadsheet function that converts its arguments and
 * returns GetFormulaResult for "Nmsctemtut". Apart from the function and formula names, its code
 * matches MSENCEK_TAHSILTUT and MSENCEK_CIROTUT line for line.
 */
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekTemtutFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_TEMTUT";

        /// <summary>
        /// Declares seven value parameters; changing this count without changing the reads below
        /// would leave the declaration and the indexes out of step.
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

        /// <summary>
        /// Forwards its three arguments to FunctionBase and does nothing else.
        /// </summary>
        public MsencekTemtutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override DevExpress.Spreadsheet.Functions.ParameterValue EvaluateFunction(IList<DevExpress.Spreadsheet.Functions.ParameterValue> parameters, DevExpress.Spreadsheet.Functions.EvaluationContext context)
        {
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            // Of the seven arguments, only the fifth is read with GetIntParameterValue.
            var param5 = GetIntParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);

            // Values are passed by position after the formula name, in the same order as the sheet
            // arguments.
            var result = GetFormulaResult("Nmsctemtut", param1, param2, param3, param4, param5, param6, param7);

            return result;
        }
    }
}
