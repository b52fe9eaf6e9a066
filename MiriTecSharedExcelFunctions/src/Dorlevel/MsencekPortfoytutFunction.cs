/*
 * Exposes MSENCEK_PORTFOYTUT, a six-argument spreadsheet function that converts its inputs and
 * passes them, in order, to GetFormulaResult under "Nmscportfoytut".
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Helpers;
using DevExpress.Spreadsheet.Functions;


namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MsencekPortfoytutFunction : FunctionBase
    {
        public override string FunctionName => "MSENCEK_PORTFOYTUT";

        /// <summary>
        /// Six value parameters; the trailing comma after the last entry is allowed in C# and adds
        /// no element.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
            new ParameterInfo (ParameterType.Value),
        };

        public MsencekPortfoytutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Parameters are read by fixed index 0 to 5, so the list must hold at least six entries.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var param1 = GetParameterValue(parameters[0]);
            var param2 = GetParameterValue(parameters[1]);
            var param3 = GetParameterValue(parameters[2]);
            // In this function the fourth argument is the integer one, read through
            // GetIntParameterValue.
            var param4 = GetIntParameterValue(parameters[3]);
            var param5 = GetParameterValue(parameters[4]);
            var param6 = GetParameterValue(parameters[5]);

            // Six values are passed in the order they were read, after the formula name.
            var result = GetFormulaResult("Nmscportfoytut", param1, param2, param3, param4, param5, param6);

            return result;
        }
    }
}
