/*
 * Defines the sheet formula MUH_ALACTOPMIK, which reads ten cell arguments as plain values and
 * sends them after a fixed leading 2 to the bridge under "Nmuhtopmik" through FunctionBase's
 * GetFormulaResult. EvaluateFunction reads the arguments by position and makes one bridge request
 * per evaluation. It returns the answer to the cell unchanged. The class holds no state; its
 * constructor only passes the client, session and instance name to the base.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions
{
    /// <summary>
    /// Sheet function sending ten arguments under "Nmuhtopmik", with the same layout as MUH_ALACTOP
    /// but a different remote key.
    /// </summary>
    public class MuhAlactopmikFunction : FunctionBase
    {
        /// <summary>
        /// Name used in formulas; the remote key "Nmuhtopmik" is set separately in
        /// EvaluateFunction.
        /// </summary>
        public override string FunctionName => "MUH_ALACTOPMIK";

        /// <summary>
        /// Ten value slots matching the parameters[0] to parameters[9] reads.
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
        /// Passes the three values to FunctionBase as given; no fields are added here.
        /// </summary>
        public MuhAlactopmikFunction(IBridgeServiceClient bridgeServiceClient, 
            string sessionId, 
            string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {

        }

        /// <summary>
        /// The context is ignored; the outcome rests on the ten arguments alone and on the bridge
        /// reply.
        /// </summary>
        public override DevExpress.Spreadsheet.Functions.ParameterValue EvaluateFunction(IList<DevExpress.Spreadsheet.Functions.ParameterValue> parameters,
            DevExpress.Spreadsheet.Functions.EvaluationContext context)
        {

            // Indices 0 to 9 are read, so fewer than ten entries would make the indexer throw
            // before any bridge call.
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            var param4 = GetParameterValue(parameters[3]);
            var param5 = GetParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);
            var param7 = GetParameterValue(parameters[6]);
            var param8 = GetParameterValue(parameters[7]);
            var param9 = GetParameterValue(parameters[8]);
            var param10 = GetParameterValue(parameters[9]);
            // The fixed leading 2 is sent ahead of the cell arguments, as in MUH_ALACTOP; no
            // argument is read as an integer here.
            var result = GetFormulaResult("Nmuhtopmik", 2, param1, param2, param3, param4, param5, param6, param7, param8, param9, param10);

            // Returned without inspection, so whatever GetFormulaResult produces reaches the cell.
            return result;
        }
    }
}
