/*
 * Defines _EXPCALCLIST, a ten-argument spreadsheet function. It reads the same seven values as
 * _EXPCALC plus three further untyped ones, then forwards all ten in order to the inherited
 * GetFormulaResult and returns its result unchanged. It keeps no state of its own and relies on
 * FunctionBase for the map, bridge client, session id and instance name.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExpCalcListFunction : FunctionBase
    {
        public override string FunctionName => "_EXPCALCLIST";

        /// <summary>
        /// Ten required entries. Their count must cover indices 0 to 9 read in EvaluateFunction,
        /// and a new array is built on every access.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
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

        public ExpCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int DistTypeID = GetIntParameterValue(parameters[0]);
            object varKHvz = GetParameterValue(parameters[1]);
            DateTime FromDate = GetDateTimeParameterValue(parameters[2]);
            DateTime ToDate = GetDateTimeParameterValue(parameters[3]);
            object varLevel = GetParameterValue(parameters[4]);
            int ExpPtID = GetIntParameterValue(parameters[5]);
            object addVar = GetParameterValue(parameters[6]);
            // cmTgIs, InvNr and SeqNo are taken without conversion and appended after the seven
            // _EXPCALC values, so GetFormulaResult receives them in positions 7 to 9.
            object cmTgIs = GetParameterValue(parameters[7]);
            object InvNr = GetParameterValue(parameters[8]);
            object SeqNo = GetParameterValue(parameters[9]);

            var result = GetFormulaResult(DistTypeID, varKHvz, FromDate, ToDate, varLevel, ExpPtID, addVar,
                cmTgIs, InvNr, SeqNo);

            return result;
        }
    }

}
