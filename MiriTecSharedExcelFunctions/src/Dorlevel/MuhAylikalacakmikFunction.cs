/*
 * Exposes the spreadsheet formula MUH_AYLIKALACAKMIK, which forwards cari, yil and ay plus the
 * constant 3 to the base class's Nmuhasebegetir lookup. Whatever GetFormulaResult returns becomes
 * the cell value.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhAylikalacakmikFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_AYLIKALACAKMIK"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        /// <summary>
        /// The bridge client, session id and instance name go straight to FunctionBase, and this
        /// class keeps no fields of its own.
        /// </summary>
        public MuhAylikalacakmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            // yil is converted to an integer; the other two arguments stay as GetParameterValue
            // returns them.
            var yil = GetIntParameterValue(parameters[1]);
            var ay = GetParameterValue(parameters[2]);

            // Compared with MUH_AYLIKALACAK, only the selector differs: 3 here and 2 there. Keep
            // the order cari, yil, ay, selector.
            var result = GetFormulaResult("Nmuhasebegetir", new object[] { cari, yil, ay, 3 });
            return result;
        }
    }
}
