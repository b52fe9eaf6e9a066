/*
 * Exposes the spreadsheet formula MUH_BAKIYE, which reads ten cell arguments and passes them,
 * preceded by the constant 3, to the base class's Nmuhtop call. Its argument list equals
 * MUH_BAKIYE_DOVIZ without the dvz value between proje and ay. The result of GetFormulaResult is
 * returned unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhBakiyeFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_BAKIYE"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Ten required arguments, read by index 0 to 9 in EvaluateFunction; adding or
                // reordering one here shifts every value after it.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhBakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Every argument, including ay and yil, goes through GetParameterValue; nothing is
            // converted to an integer in this formula.
            var cari = GetParameterValue(parameters[0]);
            var cariisim = GetParameterValue(parameters[1]);
            var gelirgider = GetParameterValue(parameters[2]);
            var muhkod = GetParameterValue(parameters[3]);
            var ozelkod1 = GetParameterValue(parameters[4]);
            var ozelkod2 = GetParameterValue(parameters[5]);
            var ozelkod3 = GetParameterValue(parameters[6]);
            var proje = GetParameterValue(parameters[7]);
            // ay precedes yil, the same order as the currency variants and the reverse of the
            // monthly functions.
            var ay = GetParameterValue(parameters[8]);
            var yil = GetParameterValue(parameters[9]);

            // The forwarded array has eleven values: 3 at position 0, then the ten arguments in
            // their declared order. The leading 3 matches the prefix MUH_BAKIYE_DOVIZ passes to
            // Nmuhtopdoviz.
            var result = GetFormulaResult("Nmuhtop", new object[] { 3, cari, cariisim, gelirgider, muhkod, ozelkod1, ozelkod2, ozelkod3, proje, ay, yil });
            return result;
        }
    }
}
