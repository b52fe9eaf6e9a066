/*
 * Defines the _SQLINFO spreadsheet function, which takes three required arguments: column, filters
 * and order-by. EvaluateFunction does no type conversion at all; it reads each argument raw and
 * passes the three in declaration order to GetFormulaResult from FunctionBase. The constructor
 * only forwards its dependencies to the base class.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SqlInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SQLINFO";

        /// <summary>
        /// The three entries map to indexes 0 to 2 read in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // SQL Column
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // Filters
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // Order By
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public SqlInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

		public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object columnName = GetParameterValue(parameters[0]);
            object filters = GetParameterValue(parameters[1]);
            object orderBy = GetParameterValue(parameters[2]);

            // The values keep their cell types, so numbers, text or other values all reach the
            // base call unchanged.
            return GetFormulaResult(new object[] { columnName, filters, orderBy });
        }
    }
}
