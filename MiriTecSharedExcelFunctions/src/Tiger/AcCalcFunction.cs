using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Backs the _ACCALC worksheet function, which takes eight positional arguments that are
    /// forwarded unchanged in order.
    /// </summary>
    public class AcCalcFunction : FunctionBase
    {
        public override string FunctionName { get => "_ACCALC"; }

        // Argument Name     Type     Description               Req/Opt
        // AcNo              Text     Account No                Required
        // CalcField         Text     Calc field                Required
        // StartDate         Date     Start Date                Required
        // EndDate           Date     End Date                  Required
        // GFilter           Text     Global Filter             Optional
        // BlankTtlForUs     Number   Totals in the 2nd dataset Optional
        //                            100 - TCY if FCY available
        //                              2 - TCY if FCY not availlable
        //                              1 - TCY if FCY available 
        //                              0 - Blank cell
        // RevSignFlag       Number   1 - Net Sign Change       Optional
        // SFilter           Text     Sorting Filter            Optional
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
            };

        public AcCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // AcNo is converted as an integer even though the table describes it as Text.
            var AcNo = GetIntParameterValue(parameters[0]);
            var CalcField = GetParameterValue(parameters[1]);
            var StartDate = GetDateTimeParameterValue(parameters[2]);
            var EndDate = GetDateTimeParameterValue(parameters[3]);
            var GFilter = GetParameterValue(parameters[4]);
            var BlankTtlForUs = GetIntParameterValue(parameters[5]);
            var RevSignFlag = GetIntParameterValue(parameters[6]);
            var SFilter = GetParameterValue(parameters[7]);

            // The order here must stay AcNo, CalcField, StartDate, EndDate, GFilter,
            // BlankTtlForUs, RevSignFlag, SFilter, because the arguments are forwarded by
            // position.
            var result = GetFormulaResult(new object[] {AcNo, CalcField, StartDate, EndDate, GFilter, BlankTtlForUs, RevSignFlag, SFilter});

            return result;
        }
    }
}
