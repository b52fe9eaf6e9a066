/*
 * Defines the _SLINFO spreadsheet function, which takes three required arguments. EvaluateFunction
 * reads them by position, converting TableID and LineNo to int and keeping FieldNo raw, then
 * passes them in that order to GetFormulaResult from FunctionBase. The constructor only forwards
 * its dependencies to the base class.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SlInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SLINFO";

        /// <summary>
        /// The entry order fixes the indexes 0 to 2 used in EvaluateFunction.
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

        public SlInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            object fieldNo = GetParameterValue(parameters[1]);
            int lineNo = GetIntParameterValue(parameters[2]);

            // The array order is TableID, FieldNo, LineNo, matching the declared parameters.
            return GetFormulaResult(new object[] { tableId, fieldNo, lineNo });
        }
    }
}
