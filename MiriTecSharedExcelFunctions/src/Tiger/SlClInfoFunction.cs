/*
 * Defines the _SLCLINFO spreadsheet function, which takes four required arguments: TableID,
 * FieldNo, LineNo and EntryNo. EvaluateFunction converts three of them to int, keeps FieldNo raw,
 * and passes all four in declaration order to GetFormulaResult from FunctionBase. The constructor
 * only forwards its dependencies to the base class.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SlClInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SLCLINFO";

        /// <summary>
        /// The four entries map to indexes 0 to 3 read below. The trailing comma after the last
        /// entry is allowed in C# array initialisers.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // TableID
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FieldNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // LineNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // EntryNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
        };

        public SlClInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            // FieldNo is not converted, so whatever the cell holds reaches the base call as is.
            object fieldNo = GetParameterValue(parameters[1]);
            int lineNo = GetIntParameterValue(parameters[2]);
            int entryNo = GetIntParameterValue(parameters[3]);

            // This keeps the same leading three values as _SLINFO and adds EntryNo as a fourth
            // slot.
            return GetFormulaResult(new object[] { tableId, fieldNo, lineNo, entryNo });
        }
    }
}
