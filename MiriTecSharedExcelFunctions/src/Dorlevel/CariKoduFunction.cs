/*
 * Defines the CARI_KODU formula as a small pass-through. Its three Required arguments are read
 * without integer conversion and sent in order to GetFormulaResult as "Ncarikodugetir", whose
 * result is returned.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariKoduFunction : FunctionBase
    {
        public override string FunctionName => "CARI_KODU";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: xcursor
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: cariid
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: sicakcarikod
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        /// <summary>
        /// Forwards its dependencies to FunctionBase and keeps nothing.
        /// </summary>
        public CariKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var p1 = GetParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);

            // Unlike CARI_SAHA, which reads its second argument as an integer, all three arguments
            // here go through the general reader before the call.
            var result = GetFormulaResult("Ncarikodugetir", new object[] { p1, p2, p3 });
            return result;
        }
    }
}
