/*
 * Defines _EXIMINFO, a six-argument spreadsheet function. Its evaluation converts every argument
 * except the fourth to int, keeps that one as an untyped object, and forwards all six in order to
 * the inherited GetFormulaResult, returning its value unchanged. The class holds no state; session
 * and bridge details reach FunctionBase through the constructor.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExImInfoFunction : FunctionBase
    {
        public override string FunctionName => "_EXIMINFO";

        /// <summary>
        /// Six required entries. Adding or removing one here means changing the fixed indices 0 to
        /// 5 in EvaluateFunction to match.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public ExImInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int infoNr = GetIntParameterValue(parameters[0]);
            int ActnID = GetIntParameterValue(parameters[1]);
            int ActnLnID = GetIntParameterValue(parameters[2]);
            object ActDtlID = GetParameterValue(parameters[3]);
            int RangField = GetIntParameterValue(parameters[4]);
            int ActnField = GetIntParameterValue(parameters[5]);

            var result = GetFormulaResult(infoNr, ActnID, ActnLnID, ActDtlID, RangField, ActnField);

            return result;
        }
    }

}
