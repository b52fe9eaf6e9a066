/*
 * Exposes the spreadsheet formula MUH_AYLIKALACAK: it reads three cell arguments and passes them,
 * followed by the fixed selector 2, to the base class's GetFormulaResult under the name
 * Nmuhasebegetir. It returns that result unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhAylikalacakFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_AYLIKALACAK"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The three required arguments are read by position as cari, yil and ay, so this
                // order must match the indexes used in EvaluateFunction.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhAylikalacakFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            // Only yil goes through the integer reader; cari and ay are forwarded in whatever form
            // GetParameterValue yields.
            var yil = GetIntParameterValue(parameters[1]);
            var ay = GetParameterValue(parameters[2]);

            // The trailing 2 is all that separates this formula from the other MUH_AYLIK*
            // functions, which pass 1, 3, 4, 9 or 11 in the same slot.
            var result = GetFormulaResult("Nmuhasebegetir", new object[] { cari, yil, ay, 2 });
            return result;
        }
    }
}
