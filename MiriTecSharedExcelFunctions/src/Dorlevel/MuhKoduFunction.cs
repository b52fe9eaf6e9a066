/*
 * Exposes MUH_KODU, a three-argument function that passes its values straight to GetFormulaResult
 * under "Nhesapkodugetir". Unlike every other function in this folder, it adds no constant number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKoduFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KODU";

        /// <summary>
        /// There are three Object slots, matching the fixed reads of parameters[0], [1] and [2].
        /// Adding or dropping a slot means changing EvaluateFunction as well.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var kodu = GetParameterValue(parameters[0]);
            var carikart = GetParameterValue(parameters[1]);
            var ukod1 = GetParameterValue(parameters[2]);

            // The values go in the order they were read: kodu, carikart, ukod1.
            var result = this.GetFormulaResult("Nhesapkodugetir", kodu, carikart, ukod1);

            return result;
        }
    }
}
