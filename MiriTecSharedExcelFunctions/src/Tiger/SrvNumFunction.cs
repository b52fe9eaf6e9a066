/*
 * Defines the _SRVNUM spreadsheet function, which takes four required arguments: TableID, FieldNo,
 * KeyValues and FilterString. EvaluateFunction converts the first two to int, keeps the last two
 * raw, and passes all four in declaration order to GetFormulaResult from FunctionBase. The
 * constructor only forwards its dependencies to the base class. _SRVCNUM uses the same four slots
 * plus a CaptionValue.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SrvNumFunction : FunctionBase
    {
        public override string FunctionName => "_SRVNUM";

        /// <summary>
        /// The four entries map to indexes 0 to 3, so reordering them without changing
        /// EvaluateFunction would send values into the wrong slots.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // TableID
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FieldNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // KeyValues
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FilterString
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public SrvNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            int fieldNo = GetIntParameterValue(parameters[1]);
            object keyValues = GetParameterValue(parameters[2]);
            // FilterString is passed unconverted, leaving its parsing to the base call.
            object filterString = GetParameterValue(parameters[3]);

            // The slot order is TableID, FieldNo, KeyValues, FilterString.
            return GetFormulaResult(new object[] { tableId, fieldNo, keyValues, filterString });
        }
    }
}
