/*
 * Implements the spreadsheet function _ACCALCBL. It reads nine positional arguments, converts each
 * with a typed helper inherited from FunctionBase, and passes them on as one object array to the
 * inherited GetFormulaResult. The ParameterValue that call returns becomes the cell result. The
 * constructor only forwards the functions map, bridge client, session id and instance name to the
 * base class, so this class keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;


namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class AcCalcBlFunction : FunctionBase
    {
        public override string FunctionName { get => "_ACCALCBL"; }

        // Argument Name     Type     Description                 Req/Opt
        // AcNo              Text     Account No                  Required
        // CFNo              Text     Curr Filter                 Optional
        // CalcField         Text     Calc field                  Required
        // StartDate         Date     Start Date                  Optional
        // EndDate           Date     End Date                    Optional
        // GFilter           Text     Global Filter               Optional
        // Index             Number   G/L Entry Key , Index       Optional
        // ASFilter          Number   Analysis type of dims       Optional
        // SFilter           Text     Sorting Filter              Optional
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            };

        public AcCalcBlFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes parameters 0 to 8 directly, relying on the nine entries declared in
        /// FunctionParameters; each index maps to one row of the argument table above.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // AcNo, and below it Index and ASFilter, go through the integer helper. The two dates
            // go through the DateTime helper, and the rest are read as plain values.
            var AcNo = GetIntParameterValue(parameters[0]);
            var CFNo = GetParameterValue(parameters[1]);
            var CalcField = GetParameterValue(parameters[2]);
            var StartDate = GetDateTimeParameterValue(parameters[3]);
            var EndDate = GetDateTimeParameterValue(parameters[4]);
            var GFilter = GetParameterValue(parameters[5]);
            var Index = GetIntParameterValue(parameters[6]);
            var ASFilter = GetIntParameterValue(parameters[7]);
            var SFilter = GetParameterValue(parameters[8]);

            // The array keeps argument order, AcNo first and SFilter last, so inserting or
            // reordering an element shifts every later value the receiver sees.
            var result = GetFormulaResult(new object[] {AcNo, CFNo, CalcField, StartDate, EndDate, GFilter, Index, ASFilter, SFilter});

            return result;
        }
    }
}
