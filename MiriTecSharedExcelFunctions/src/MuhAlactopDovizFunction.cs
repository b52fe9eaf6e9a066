/*
 * Defines a sheet formula that reads eleven cell arguments, converting only the ninth to an
 * integer, and sends them after a fixed leading 2 to the bridge under "Nmuhtopdoviz" through
 * FunctionBase's GetFormulaResult. The spreadsheet engine passes the arguments in sheet order,
 * EvaluateFunction reads them by position and makes one bridge request per evaluation. The answer
 * goes back to the cell unchanged, and the class keeps no state of its own.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions
{
    /// <summary>
    /// Foreign-currency variant of MUH_ALACTOP: eleven sheet arguments sent to the bridge under
    /// "Nmuhtopdoviz".
    /// </summary>
    public class MuhAlactopDovizFunction : FunctionBase
    {
        /// <summary>
        /// Formula name typed in cells; the bridge key is the separate string in EvaluateFunction,
        /// so changing one does not change the other.
        /// </summary>
        public override string FunctionName => "MUH_ALACTOP_DOVIZ";

        /// <summary>
        /// Eleven slots, one more than MUH_ALACTOP; EvaluateFunction reads parameters[0] to
        /// parameters[10].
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
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value),
            new DevExpress.Spreadsheet.Functions.ParameterInfo (DevExpress.Spreadsheet.Functions.ParameterType.Value)
        };

        /// <summary>
        /// All three values are handed to FunctionBase unchanged; this class adds no fields.
        /// </summary>
        public MuhAlactopDovizFunction(IBridgeServiceClient bridgeServiceClient, 
            string sessionId, 
            string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {

        }

        /// <summary>
        /// The context argument is not used; the result depends only on the eleven arguments and
        /// what GetFormulaResult returns for them.
        /// </summary>
        public override DevExpress.Spreadsheet.Functions.ParameterValue EvaluateFunction(IList<DevExpress.Spreadsheet.Functions.ParameterValue> parameters,
            DevExpress.Spreadsheet.Functions.EvaluationContext context)
        {
            // Reads by fixed index up to parameters[10], so the list must hold at least eleven
            // entries or the indexer throws before any bridge call.
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            var param5 = GetParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);
            var param8 = GetParameterValue(parameters[7]);
            // Only the ninth argument is read as an integer.
            var param9 = GetIntParameterValue(parameters[8]);
            // Arguments after the integer one are read as plain values again, like the first
            // eight.
            var param10 = GetParameterValue(parameters[9]);
            var param11 = GetParameterValue(parameters[10]);

            // The leading constant 2 is sent before the sheet arguments, so the first sheet
            // argument is the second value the bridge receives.
            var result = GetFormulaResult("Nmuhtopdoviz", 2, param1, param2, param3, param4, param5, param6, param7, param8, param9, param10, param11);

            // The bridge answer is returned as is; no type or error check happens here.
            return result;
        }
    }
}
