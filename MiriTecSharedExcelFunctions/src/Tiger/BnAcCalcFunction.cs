/*
 * Defines the twelve-argument spreadsheet function _BNACCALC. EvaluateFunction extracts each
 * argument by position using FunctionBase helpers: four as int, two as DateTime and six untyped.
 * The twelve values are sent in declared order to the inherited GetFormulaResult, and its
 * ParameterValue is returned unchanged. The declaration, the index reads and the forwarded array
 * are three separate lists, so any added or moved argument has to be changed in all three.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BnAcCalcFunction : FunctionBase
    {
        public override string FunctionName => "_BNACCALC";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // There are twelve required value slots, one for each index 0 to 11 read in
                // EvaluateFunction, and a new array is made on each read.
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public BnAcCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            int companyId = this.GetIntParameterValue(parameters[1]);
            object accountNo = this.GetParameterValue(parameters[2]);
            // Both dates go through the DateTime helper, and nothing here checks that the starting
            // date is before the ending date.
            DateTime startingDate = this.GetDateTimeParameterValue(parameters[3]);
            DateTime endingDate = this.GetDateTimeParameterValue(parameters[4]);
            // amountType here and direction at index 8 are converted to int, like the first two
            // slots.
            int amountType = this.GetIntParameterValue(parameters[5]);
            // The arguments at indexes 6, 7, 9, 10 and 11 are forwarded as read, with no type
            // conversion in this method.
            object globalDimFilter1 = this.GetParameterValue(parameters[6]);
            object globalDimFilter2 = this.GetParameterValue(parameters[7]);
            int direction = this.GetIntParameterValue(parameters[8]);
            object businessUnitFilter = this.GetParameterValue(parameters[9]);
            object currencyCodeFilter = this.GetParameterValue(parameters[10]);
            object postingGroupFilter = this.GetParameterValue(parameters[11]);

            var res = this.GetFormulaResult(new object[] { functionCode, companyId, accountNo, startingDate, endingDate, amountType, globalDimFilter1, globalDimFilter2, direction, businessUnitFilter, currencyCodeFilter, postingGroupFilter });
            return res;
        }
    }
}
