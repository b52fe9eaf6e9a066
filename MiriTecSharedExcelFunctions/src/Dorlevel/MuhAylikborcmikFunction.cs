/*
 * Exposes the spreadsheet formula MUH_AYLIKBORCMIK: it collects cari, yil and ay, appends selector
 * 4, and returns whatever GetFormulaResult gives back for Nmuhasebegetir.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhAylikborcmikFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_AYLIKBORCMIK"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The positions of these three required arguments fix the meaning cari, yil, ay
                // used below.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhAylikborcmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            // As in the sibling monthly functions, only yil is converted to an integer.
            var yil = GetIntParameterValue(parameters[1]);
            var ay = GetParameterValue(parameters[2]);

            // Argument order is cari, yil, ay, 4. Changing the constant moves this formula onto
            // another Nmuhasebegetir selector.
            var result = GetFormulaResult("Nmuhasebegetir", new object[] { cari, yil, ay, 4 });
            return result;
        }
    }
}
