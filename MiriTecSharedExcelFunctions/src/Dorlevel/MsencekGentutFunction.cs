/*
 * Exposes MSENCEK_GENTUT, a ten-argument spreadsheet function that converts each argument with
 * FunctionBase helpers and forwards them, in sheet order, to GetFormulaResult under "Nmscgentut".
 * It follows the same pattern as the other Dorlevel functions and differs only in the number of
 * arguments and in which position is read as an integer. Here the integer position is the eighth,
 * and the call's result is returned without change.
 */
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekGentutFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_GENTUT";

        /// <summary>
        /// Ten value parameters; the count must match the ten indices EvaluateFunction reads,
        /// because that method indexes the list directly without checking its length.
        /// </summary>
        public override DevExpress.Spreadsheet.Functions.ParameterInfo[] FunctionParameters => new DevExpress.Spreadsheet.Functions.ParameterInfo[]
        {
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value), 
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value), 
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value)
        };

        /// <summary>
        /// Does no work of its own; the bridge client, session id and instance name all go to
        /// FunctionBase.
        /// </summary>
        public MsencekGentutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {

        }

        public override DevExpress.Spreadsheet.Functions.ParameterValue EvaluateFunction(IList<DevExpress.Spreadsheet.Functions.ParameterValue> parameters, DevExpress.Spreadsheet.Functions.EvaluationContext context)
        {
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            var param5 = GetParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);
            // Only the eighth argument uses GetIntParameterValue, so adding or moving a parameter
            // means checking which position needs that conversion.
            var param8 = GetIntParameterValue(parameters[7]);
            var param9 = GetParameterValue(parameters[8]);
            var param10 = GetParameterValue(parameters[9]);

            // The formula name comes first, then the ten values in the order they were read.
            var result = GetFormulaResult("Nmscgentut", param1, param2, param3, param4, param5, param6, param7, param8, param9, param10);

            return result;
        }
    }
}
