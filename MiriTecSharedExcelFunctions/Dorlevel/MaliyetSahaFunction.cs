using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula MALIYET_SAHA, which returns one field of a cost code through the
    /// numeric or the text bridge call, picked by the field number.
    /// </summary>
    public class MaliyetSahaFunction : FunctionBase
    {
        public override string FunctionName => "MALIYET_SAHA";

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        public MaliyetSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var malkod = GetParameterValue(parameters[0]);
            var sira = GetIntParameterValue(parameters[1]);
            var tarih = GetParameterValue(parameters[2]);
            var sirket = GetParameterValue(parameters[3]);
            // Field numbers in this list go to "NmaliyetbilgiNum"; every other number goes to
            // "NmaliyetbilgiStr".
            var numFieldList = new[] { 1, 3, 4, 5, 6, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 45, 46, 47, 48, 49, 50, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77 };
            var funcName = numFieldList.Contains(sira) ? "NmaliyetbilgiNum" : "NmaliyetbilgiStr";
            return GetFormulaResult(funcName, malkod, sira, tarih, sirket);
        }
    }
}
