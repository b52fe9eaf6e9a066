/*
 * Exposes STOK_SAHA, which reads three cell arguments and picks one of two formulas by the second.
 * Values in a fixed integer list go to "NstokbilgiNum", and all others go to "NstokbilgiStr". Both
 * formulas receive the same three values, in the order they were read, through GetFormulaResult.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokSahaFunction : FunctionBase
    {
        public override string FunctionName => "STOK_SAHA";

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
            };
     
        public StokSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var stkod = GetParameterValue(parameters[0]);
            // sira must come back as an int for the List<int>.Contains check below, and the other
            // two use GetParameterValue.
            var sira = GetIntParameterValue(parameters[1]);
            var sirket = GetParameterValue(parameters[2]);

            // The list is rebuilt on every evaluation and searched linearly. It serves only as a
            // membership set, so its order and gaps mean nothing to the code.
            var iAlanlar = new List<int>() {1, 2, 15, 16, 18, 19, 21, 22, 23, 24, 25, 27, 28, 29, 30,
                31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 45, 47, 48, 49,50, 51, 58, 59, 60, 61, 62, 63, 64, 65, 67, 68, 69,
                70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 89, 90, 93, 94, 95, 105, 107, 108, 116, 117, 118, 122, 128, 130,
            131, 132, 135, 136, 137, 138, 139, 140, 141, 142, 143, 144, 145, 146, 149, 150, 151, 152, 155, 156, 157, 159, 169,
            170, 171, 172, 173, 174, 175, 176, 177, 186, 190, 191, 194, 195, 196, 199};
            var isNumber = iAlanlar.Contains(sira);
            // Example: sira 15 is in the list and selects NstokbilgiNum. sira 3 is not, so it
            // selects NstokbilgiStr, as does any value outside the list.
            var type = isNumber? "NstokbilgiNum" : "NstokbilgiStr";
            var result = GetFormulaResult(type, stkod, sira, sirket);
            return result;
        }

    }
}
