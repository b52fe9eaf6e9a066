/*
 * Defines the _SRVCALC2 spreadsheet function, which takes seven required arguments.
 * EvaluateFunction converts TableID and FieldNo to int and the two date arguments to DateTime. It
 * keeps KeyValues, DateFilter and CalculationType raw, and passes all seven in declaration order
 * to GetFormulaResult from FunctionBase. The constructor only forwards its dependencies to the
 * base class. Its parameters and body match _SRVCALC; only the registered name differs.
 */
using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SrvCalc2Function : FunctionBase
    {
        public override string FunctionName => "_SRVCALC2";

        /// <summary>
        /// Indexes 0 to 6 in EvaluateFunction follow this order. Position 3 is declared
        /// MinStartingDate and position 4 MaxEndingDate.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // TableID
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FieldNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // KeyValues
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // MinStartingDate
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // MaxEndingDate
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // DateFilter
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // CalculationType
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public SrvCalc2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            int fieldNo = GetIntParameterValue(parameters[1]);
            object keyValues = GetParameterValue(parameters[2]);
            // These locals read positions 3 and 4, the MinStartingDate and MaxEndingDate slots,
            // and keep them in that order in the outgoing array.
            DateTime minEndingDate = GetDateTimeParameterValue(parameters[3]);
            DateTime maxStartingDate = GetDateTimeParameterValue(parameters[4]);
            // DateFilter and CalculationType are not converted, so text or numbers reach the base
            // call unchanged.
            object dateFilter = GetParameterValue(parameters[5]);
            object calculationType = GetParameterValue(parameters[6]);

            // The seven values go out in declared parameter order.
            return GetFormulaResult(new object[] { tableId, fieldNo, keyValues, minEndingDate, maxStartingDate, dateFilter, calculationType });
        }
    }
}
