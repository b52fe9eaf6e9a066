/*
 * Exposes the spreadsheet formula MUH_AYLIKBORC, which reads cari, yil and ay from its arguments
 * and forwards them with selector 1 to the base class's Nmuhasebegetir call. The result is
 * returned untouched.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhAylikborcFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_AYLIKBORC"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // All three arguments are required array-type inputs, read by position 0, 1 and 2.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhAylikborcFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            // yil is taken as an integer, while cari and ay keep their raw parameter form.
            var yil = GetIntParameterValue(parameters[1]);
            var ay = GetParameterValue(parameters[2]);

            // 1 is the smallest selector in this family; MUH_AYLIKBORCMIK uses 4 with otherwise
            // identical arguments.
            var result = GetFormulaResult("Nmuhasebegetir", new object[] { cari, yil, ay, 1 });
            return result;
        }
    }
}
