/*
 * Exposes the spreadsheet formula MUH_AYLIKBAKIYEMIK: three cell arguments plus the fixed selector
 * 11 are sent to Nmuhasebegetir via the base class, and its result is returned directly.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhAylikbakiyemikFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_AYLIKBAKIYEMIK"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Three required arguments, taken in the order cari, yil, ay, because
                // EvaluateFunction indexes them 0 to 2.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhAylikbakiyemikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            // Unlike cari and ay, yil is read through GetIntParameterValue before being forwarded.
            var yil = GetIntParameterValue(parameters[1]);
            var ay = GetParameterValue(parameters[2]);

            // 11 is the largest selector among the MUH_AYLIK* functions; apart from it and the
            // formula name, this class matches MUH_AYLIKBAKIYE, which passes 9.
            var result = GetFormulaResult("Nmuhasebegetir", new object[] { cari, yil, ay, 11 });
            return result;
        }
    }
}
