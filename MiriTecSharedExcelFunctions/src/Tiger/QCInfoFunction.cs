/*
 * Defines the spreadsheet function _QCINFO. It reads three required arguments, converting the
 * first and third as integers and the second with the plain helper, and returns what
 * GetFormulaResult in FunctionBase produces for them in that order.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class QCInfoFunction : FunctionBase
    {
        public override string FunctionName { get => "_QCINFO"; }

        /// <summary>
        /// Three required entries, rebuilt on each access, one for each index read in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[] {
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };


        public QCInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The conversions follow integer, plain, integer, the same pattern as _OHPINFO and
            // _OPRINFO; only the registered function name differs.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetIntParameterValue(parameters[2]);

            return GetFormulaResult(p1, p2, p3);
        }

    }
}
