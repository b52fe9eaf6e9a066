/*
 * Exposes the spreadsheet formula MUH_BAKIYE_DOVIZ, which takes eleven cell arguments and forwards
 * them to Nmuhtopdoviz through the base class's GetFormulaResult, prefixed with the constant 3.
 * MUH_BORCTOP_DOVIZ calls the same name with prefix 1 and one extra trailing value. Matching
 * MUH_BAKIYE follows the same pattern but has no currency argument and uses Nmuhtop. Each value is
 * read strictly by position, so the parameter list and the indexes in EvaluateFunction must change
 * together.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhBakiyeDovizFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_BAKIYE_DOVIZ"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Eleven required arguments, in order cari, cariisim, gelirgider, muhkod,
                // ozelkod1, ozelkod2, ozelkod3, proje, dvz, ay, yil.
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
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhBakiyeDovizFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            var cariisim = GetParameterValue(parameters[1]);
            var gelirgider = GetParameterValue(parameters[2]);
            var muhkod = GetParameterValue(parameters[3]);
            var ozelkod1 = GetParameterValue(parameters[4]);
            var ozelkod2 = GetParameterValue(parameters[5]);
            var ozelkod3 = GetParameterValue(parameters[6]);
            var proje = GetParameterValue(parameters[7]);
            // dvz is the only value converted to an integer here; yil, which the monthly functions
            // read as an integer, is forwarded raw.
            var dvz = GetIntParameterValue(parameters[8]);
            // Note that ay comes before yil in this formula, the reverse of the MUH_AYLIK*
            // functions.
            var ay = GetParameterValue(parameters[9]);
            var yil = GetParameterValue(parameters[10]);

            // The leading 3 is prepended, so the array holds twelve values; for example, position
            // 9 is dvz and position 11 is yil.
            var result = GetFormulaResult("Nmuhtopdoviz", new object[] { 3, cari, cariisim, gelirgider, muhkod, ozelkod1, ozelkod2, ozelkod3, proje, dvz, ay, yil });
            return result;
        }
    }
}
