/*
 * Defines a five-argument spreadsheet function. It reads currency_type as an int, currency_code as
 * an untyped object, and two values through the date helper. A fifth value is kept as a plain
 * object. All five go in order to GetFormulaResult, whose result is returned unchanged. The
 * constructor only forwards its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Compared with CurrNumFunction, this adds currency_code at position 1 and reads currency_type
    /// as an int.
    /// </summary>
    public class CurrNum2Function : FunctionBase
    {
        public override string FunctionName => "_CURRNUM2";

        /// <summary>
        /// The last two entries share the label end_date. Only their position tells them apart,
        /// with index 3 first and index 4 second.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // currency_code
            new ParameterInfo(ParameterType.Value), // start_date
            new ParameterInfo(ParameterType.Value), // end_date
            new ParameterInfo(ParameterType.Value), // end_date
        };

        /// <summary>
        /// Passes all four dependencies to FunctionBase.
        /// </summary>
        public CurrNum2Function(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// parameters[3] goes through the date helper, while parameters[4], also labelled end_date,
        /// is read with GetParameterValue and keeps its original type.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // currency_type
            int p1 = GetIntParameterValue(parameters[0]);
            // currency_code
            object p2 = GetParameterValue(parameters[1]);
            // start_date
            var p3 = GetDateTimeParameterValue(parameters[2]);
            // end_date
            var p4 = GetDateTimeParameterValue(parameters[3]);
            // end_date
            object p5 = GetParameterValue(parameters[4]);

            // The five values are forwarded in slot order, with the untyped fifth value last.
            var result = GetFormulaResult(p1, p2, p3, p4, p5);

            return result;
        }
    }
}
