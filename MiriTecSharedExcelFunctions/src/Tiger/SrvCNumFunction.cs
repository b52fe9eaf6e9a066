/*
 * Defines the _SRVCNUM spreadsheet function, which takes five required arguments. EvaluateFunction
 * converts TableID and FieldNo to int, keeps KeyValues, FilterString and CaptionValue raw, and
 * passes all five in declaration order to GetFormulaResult from FunctionBase. The constructor only
 * forwards its dependencies to the base class. It matches _SRVNUM plus a trailing CaptionValue
 * slot.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SrvCNumFunction : FunctionBase
    {
        public override string FunctionName => "_SRVCNUM";

        /// <summary>
        /// The five entries map to indexes 0 to 4, so a new parameter must be added to this array
        /// and to EvaluateFunction together.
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
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // CaptionValue
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
        };

        public SrvCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            // Here FieldNo is converted to int, while the _SL* functions pass it raw.
            int fieldNo = GetIntParameterValue(parameters[1]);
            object keyValues = GetParameterValue(parameters[2]);
            object filterString = GetParameterValue(parameters[3]);
            object captionValue = GetParameterValue(parameters[4]);

            // The slot order is TableID, FieldNo, KeyValues, FilterString, CaptionValue.
            return GetFormulaResult(new object[] { tableId, fieldNo, keyValues, filterString, captionValue });
        }
    }
}
