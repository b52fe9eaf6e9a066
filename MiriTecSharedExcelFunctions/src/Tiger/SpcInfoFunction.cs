/*
 * Defines the _SPCINFO spreadsheet function, which takes three required arguments: ColumnNo,
 * DecimalPoints and GroupIndexValues. EvaluateFunction converts the first two to int, keeps the
 * third raw, and passes them in that order to GetFormulaResult from FunctionBase. The constructor
 * only forwards its dependencies to the base class. Unlike the table-based functions, it takes no
 * TableID or FieldNo.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SpcInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SPCINFO";

        /// <summary>
        /// Entries map to indexes 0 to 2 in EvaluateFunction, so their order must stay in step with
        /// the reads.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // ColumnNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // DecimalPoints
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // GroupIndexValues
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public SpcInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int columnNo = GetIntParameterValue(parameters[0]);
            int decimalPoints = GetIntParameterValue(parameters[1]);
            // GroupIndexValues is passed on unconverted, leaving its interpretation to the base
            // call.
            object groupIndexValues = GetParameterValue(parameters[2]);

            return GetFormulaResult(new object[] { columnNo, decimalPoints, groupIndexValues });
        }
    }
}
