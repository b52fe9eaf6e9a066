/*
 * Exposes the spreadsheet formula MUH_AYLIKBAKIYE as a thin wrapper. It reads three required
 * arguments and calls Nmuhasebegetir through GetFormulaResult with selector 9 appended, then
 * returns that value as is.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhAylikbakiyeFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_AYLIKBAKIYE"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Each entry is a required array-type argument, and their positions map to cari,
                // yil and ay below.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhAylikbakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            // yil is the only argument read as an integer, the same as in the other MUH_AYLIK*
            // functions.
            var yil = GetIntParameterValue(parameters[1]);
            var ay = GetParameterValue(parameters[2]);

            // The object array is cari, yil, ay, 9. Swapping 9 for another selector changes which
            // Nmuhasebegetir result this formula reports.
            var result = GetFormulaResult("Nmuhasebegetir", new object[] { cari, yil, ay, 9 });
            return result;
        }
    }
}
