/*
 * Defines the six-argument spreadsheet function _CBCALC. EvaluateFunction uses FunctionBase
 * helpers to convert the first argument to int and the third and fourth to DateTime, and keeps the
 * customer, currency and filter arguments untyped. It forwards all six in declared order to the
 * inherited GetFormulaResult and returns its result unchanged. The constructor only passes its
 * arguments to the base class.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class CBCalcFunction : FunctionBase
    {
        public override string FunctionName => "_CBCALC";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The six required value slots match indexes 0 to 5 in EvaluateFunction, and the
                // array is rebuilt on each read.
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public CBCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object customerNo = this.GetParameterValue(parameters[1]);
            // Dates are converted here rather than passed untyped, so GetFormulaResult receives
            // DateTime values in slots 2 and 3.
            DateTime startingDate = this.GetDateTimeParameterValue(parameters[2]);
            DateTime endingDate = this.GetDateTimeParameterValue(parameters[3]);
            object currencyCode = this.GetParameterValue(parameters[4]);
            object globalDimFilter = this.GetParameterValue(parameters[5]);

            var res = this.GetFormulaResult(new object[] { functionCode, customerNo, startingDate, endingDate, currencyCode, globalDimFilter });
            return res;
        }
    }
}
