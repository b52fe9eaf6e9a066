/*
 * Exposes MUH_ALACTOP, a ten-argument spreadsheet function outside the Dorlevel namespace that
 * reads every argument with GetParameterValue and returns GetFormulaResult for "Nmuhtop". Unlike
 * the Dorlevel functions, it reads no argument as an integer. It also inserts a fixed 2 between
 * the formula name and the sheet values, so the values reach GetFormulaResult shifted by one
 * position.
 */
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions
{
    public class MuhAlactopFunction : FunctionBase
    {
        public override string FunctionName => "MUH_ALACTOP";

        /// <summary>
        /// Ten value parameters, matching indices 0 to 9 read in EvaluateFunction.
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
        /// Only passes the bridge client, session id and instance name on to FunctionBase.
        /// </summary>
        public MuhAlactopFunction(IBridgeServiceClient bridgeServiceClient, 
            string sessionId, 
            string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {

        }

        public override DevExpress.Spreadsheet.Functions.ParameterValue EvaluateFunction(IList<DevExpress.Spreadsheet.Functions.ParameterValue> parameters,
            DevExpress.Spreadsheet.Functions.EvaluationContext context)
        {

            // Parameters are indexed directly, so the list must hold at least ten entries; none of
            // the ten goes through GetIntParameterValue.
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

            // The literal 2 takes the first value slot, so the sheet's first argument becomes the
            // second value passed; for example, MUH_ALACTOP(a,…,j) sends 2, a, …, j after the
            // name.
            var result = GetFormulaResult("Nmuhtop", 2, param1, param2, param3, param4, param5, param6, param7, param8, param9, param10);

            return result;
        }
    }
}
