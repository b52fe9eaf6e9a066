/*
 * Defines the _SRVCALCLIST2 spreadsheet function, which takes ten required arguments.
 * EvaluateFunction converts TableID and FieldNo to int and the arguments at positions 3 and 4 to
 * DateTime. The other six, KeyValues, DateFilter, CalculationType, LineAmountType,
 * BudgetDateFilter and CalcIndentation, stay raw. All ten go in declaration order to
 * GetFormulaResult from FunctionBase, and the constructor only forwards its dependencies to the
 * base class. The first seven slots match _SRVCALC2, and _SRVCALCLIST has the same parameters and
 * body.
 */
using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SrvCalcList2Function : FunctionBase
    {
        public override string FunctionName => "_SRVCALCLIST2";

        /// <summary>
        /// Ten entries map to indexes 0 to 9. Positions 3 and 4 are declared MinStartingDate and
        /// MaxEndingDate, and positions 7 to 9 extend the seven-argument _SRVCALC2 layout.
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
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // LineAmountType
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // BudgetDateFilter
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // CalcIndentation
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
        };

        public SrvCalcList2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            int fieldNo = GetIntParameterValue(parameters[1]);
            object keyValues = GetParameterValue(parameters[2]);
            // Positions 3 and 4 are the only arguments converted to DateTime. They keep their
            // order in the outgoing array.
            DateTime minEndingDate = GetDateTimeParameterValue(parameters[3]);
            DateTime maxStartingDate = GetDateTimeParameterValue(parameters[4]);
            object dateFilter = GetParameterValue(parameters[5]);
            object calculationType = GetParameterValue(parameters[6]);
            // LineAmountType, BudgetDateFilter and CalcIndentation are passed on unconverted.
            // BudgetDateFilter is not turned into a date here, unlike positions 3 and 4.
            object lineAmountType = GetParameterValue(parameters[7]);
            object budgetDateFilter = GetParameterValue(parameters[8]);
            object calcIndentation = GetParameterValue(parameters[9]);

            // The ten values go out in declared parameter order, so the base call sees the same
            // slot layout as the formula.
            return GetFormulaResult(new object[] { tableId, fieldNo, keyValues, minEndingDate, maxStartingDate, dateFilter, calculationType, lineAmountType, budgetDateFilter, calcIndentation });
        }
    }
}
