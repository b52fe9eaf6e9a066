/*
 * Defines the five-argument spreadsheet function _BDGTCALC. FunctionBase helpers pull the
 * arguments out by position: the first and last as int, the fourth as a DateTime and the other two
 * as untyped values. All five go, in that order, to the inherited GetFormulaResult, whose
 * ParameterValue is returned unchanged.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BdgtCalcFunction : FunctionBase
    {
        public override string FunctionName => "_BDGTCALC";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public BdgtCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object accountNo = this.GetParameterValue(parameters[1]);
            object globalDimFilter = this.GetParameterValue(parameters[2]);
            // Only this slot is converted to DateTime, which is what the System import is for. How
            // a non-date cell value is handled is left to the base helper.
            DateTime posDate = this.GetDateTimeParameterValue(parameters[3]);
            int direction = this.GetIntParameterValue(parameters[4]);

            // The array order must match the declared parameter order.
            var res = this.GetFormulaResult(new object[] { functionCode, accountNo, globalDimFilter, posDate, direction });
            return res;
        }
    }
}
