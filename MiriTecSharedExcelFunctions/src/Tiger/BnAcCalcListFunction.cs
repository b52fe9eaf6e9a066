/*
 * Defines the twelve-argument spreadsheet function _BNACCALCLIST. Its declaration and evaluation
 * have the same shape as _BNACCALC, except that the third argument is named as an account list.
 * EvaluateFunction reads each slot by position via FunctionBase helpers, converting four to int
 * and two to DateTime and leaving six untyped. It then forwards the twelve values in declared
 * order to the inherited GetFormulaResult and returns its result.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BnAcCalcListFunction : FunctionBase
    {
        public override string FunctionName => "_BNACCALCLIST";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // There is one required value slot for each index 0 to 11, and the array is
                // rebuilt on every read.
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

        public BnAcCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            int companyId = this.GetIntParameterValue(parameters[1]);
            // The list argument is passed on as read through GetParameterValue and is not split or
            // parsed in this method.
            object accountListStr = this.GetParameterValue(parameters[2]);
            // Both dates are converted by the DateTime helper, and their order relative to each
            // other is not checked here.
            DateTime startingDate = this.GetDateTimeParameterValue(parameters[3]);
            DateTime endingDate = this.GetDateTimeParameterValue(parameters[4]);
            int amountType = this.GetIntParameterValue(parameters[5]);
            object globalDimFilter1 = this.GetParameterValue(parameters[6]);
            object globalDimFilter2 = this.GetParameterValue(parameters[7]);
            int direction = this.GetIntParameterValue(parameters[8]);
            object businessUnitFilter = this.GetParameterValue(parameters[9]);
            object currencyCodeFilter = this.GetParameterValue(parameters[10]);
            object postingGroupFilter = this.GetParameterValue(parameters[11]);

            // Array order equals declared parameter order, and the two DateTime values and four
            // ints are boxed into the object array.
            var res = this.GetFormulaResult(new object[] { functionCode, companyId, accountListStr, startingDate, endingDate, amountType, globalDimFilter1, globalDimFilter2, direction, businessUnitFilter, currencyCodeFilter, postingGroupFilter });
            return res;
        }
    }
}
