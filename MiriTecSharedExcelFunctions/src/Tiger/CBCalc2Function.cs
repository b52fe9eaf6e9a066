/*
 * Defines the seven-argument spreadsheet function _CBCALC2. It reads the same six arguments as
 * _CBCALC in the same positions and adds a seventh, converted to int, at the end. EvaluateFunction
 * uses FunctionBase helpers to turn the first and last arguments into int and the third and fourth
 * into DateTime, and keeps the rest untyped. It returns what the inherited GetFormulaResult gives
 * for all seven in declared order.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class CBCalc2Function : FunctionBase
    {
        public override string FunctionName => "_CBCALC2";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // There are seven required value slots, and index 6 is the one not present in
                // _CBCALC.
                return new ParameterInfo[] {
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

        public CBCalc2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object customerNo = this.GetParameterValue(parameters[1]);
            // Both dates come from the DateTime helper, and this method does not check their
            // order.
            DateTime startingDate = this.GetDateTimeParameterValue(parameters[2]);
            DateTime endingDate = this.GetDateTimeParameterValue(parameters[3]);
            object currencyCode = this.GetParameterValue(parameters[4]);
            object globalDimFilter = this.GetParameterValue(parameters[5]);
            int direction = this.GetIntParameterValue(parameters[6]);

            // The order is the same as the declared parameters, with direction last.
            var res = this.GetFormulaResult(new object[] { functionCode, customerNo, startingDate, endingDate, currencyCode, globalDimFilter, direction });
            return res;
        }
    }
}
