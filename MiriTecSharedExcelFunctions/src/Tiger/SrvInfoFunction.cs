/*
 * Defines the _SRVINFO spreadsheet function, which takes four required arguments: TableID,
 * FieldNo, KeyValues and ColumnNo. EvaluateFunction converts TableID, FieldNo and ColumnNo to int,
 * keeps KeyValues raw, and passes the four in declaration order to GetFormulaResult from
 * FunctionBase. The constructor only forwards its dependencies to the base class. It shares its
 * first three slots with _SRVNUM.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SrvInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SRVINFO";

        /// <summary>
        /// The four entries map to indexes 0 to 3 read in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // TableID
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FieldNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // KeyValues
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // ColumnNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
        };

        public SrvInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            int fieldNo = GetIntParameterValue(parameters[1]);
            // KeyValues is the only argument left unconverted, so its cell value reaches the base
            // call as is.
            object keyValues = GetParameterValue(parameters[2]);
            int columnNo = GetIntParameterValue(parameters[3]);

            // The slot order is TableID, FieldNo, KeyValues, ColumnNo.
            return GetFormulaResult(new object[] { tableId, fieldNo, keyValues, columnNo });
        }
    }
}
