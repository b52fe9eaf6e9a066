using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_STOK_TOTGIRMIK, which sends its 19 arguments to the bridge
    /// "Nesneksttot" call with selector 1; a fixed 0 follows the unit and an empty price
    /// kind precedes the company.
    /// </summary>
    public class EsnekStokTotgirmikFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOK_TOTGIRMIK";

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        public EsnekStokTotgirmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var stkodbas = GetParameterValue(parameters[0]);
            var stkodson = GetParameterValue(parameters[1]);
            var yapkodbas = GetParameterValue(parameters[2]);
            var yapkodson = GetParameterValue(parameters[3]);
            var grupkodu = GetParameterValue(parameters[4]);
            var kod1 = GetParameterValue(parameters[5]);
            var kod2 = GetParameterValue(parameters[6]);
            var kod3 = GetParameterValue(parameters[7]);
            var kod4 = GetParameterValue(parameters[8]);
            var kod5 = GetParameterValue(parameters[9]);
            var tarihbas = GetParameterValue(parameters[10]);
            var tarihson = GetParameterValue(parameters[11]);
            var sube = GetParameterValue(parameters[12]);
            var olcu = GetIntParameterValue(parameters[13]);
            var tipbas = GetParameterValue(parameters[14]);
            var tipson = GetParameterValue(parameters[15]);
            var depokodu = GetIntParameterValue(parameters[16]);
            var prokodu = GetIntParameterValue(parameters[17]);
            var sirket = GetParameterValue(parameters[18]);
            return GetFormulaResult("Nesneksttot", 1, stkodbas, stkodson, yapkodbas, yapkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, depokodu, prokodu, "", sirket);
        }
    }
}
