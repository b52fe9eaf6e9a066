/*
 * Defines a spreadsheet formula function, _RTGINFO, that reads three required arguments by
 * position and passes them to GetFormulaResult, inherited from FunctionBase. The constructor only
 * hands the functions map, bridge client, session id and instance name to the base class.
 * EvaluateFunction returns whatever that base call produces.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class RtgInfoFunction : FunctionBase
    {
        public override string FunctionName => "_RTGINFO";

        /// <summary>
        /// The order of entries fixes the argument positions that EvaluateFunction reads by index.
        /// Each read of this property builds a new array.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // TableID
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FieldNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // LineNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public RtgInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            // FieldNo is kept as the raw cell value. TableID and LineNo go through the int helper.
            object fieldNo = GetParameterValue(parameters[1]);
            int lineNo = GetIntParameterValue(parameters[2]);

            // The array order TableID, FieldNo, LineNo is what the base call receives, so changing
            // it changes the request.
            return GetFormulaResult(new object[] { tableId, fieldNo, lineNo });
        }
    }
}
