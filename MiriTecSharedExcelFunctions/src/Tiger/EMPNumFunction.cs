/*
 * Defines the three-argument spreadsheet function _EMPNUM. It converts only the first argument to
 * int, keeps the other two as untyped objects, and passes them in order to the inherited
 * GetFormulaResult, returning its result unchanged. It differs from _EMPINFO only in leaving the
 * third argument unconverted; the constructor just forwards to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class EMPNumFunction : FunctionBase
    {
        public override string FunctionName => "_EMPNUM";

        /// <summary>
        /// Three required entries, one per index read below; a new array is built on each access.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public EMPNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int infoNr = GetIntParameterValue(parameters[0]);
            object insVarVl = GetParameterValue(parameters[1]);
            object RangType = GetParameterValue(parameters[2]);

            var result = GetFormulaResult(infoNr, insVarVl, RangType);

            return result;
        }
    }
}
