/*
 * Exposes the spreadsheet formula MUH_BORCTOP_DOVIZ, which reads twelve cell arguments and
 * forwards them to Nmuhtopdoviz with the constant 1 in front. It shares the name Nmuhtopdoviz and
 * the first eleven argument positions with MUH_BAKIYE_DOVIZ. It differs in the leading constant, 1
 * instead of 3, and in the trailing ayBitis value. The base class performs the call, and its
 * result is returned unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhBorctopDovizFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "MUH_BORCTOP_DOVIZ"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Twelve required arguments; the first eleven match MUH_BAKIYE_DOVIZ, and the
                // twelfth is read as ayBitis.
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
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        public MuhBorctopDovizFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // dvz is the only value read as an integer; yil and both month values stay in raw
            // form.
            var dvz = GetIntParameterValue(parameters[8]);
            var ay = GetParameterValue(parameters[9]);
            var yil = GetParameterValue(parameters[10]);
            // ayBitis is appended as the last element, so anything added after it must go at index
            // 12 or later.
            var ayBitis = GetParameterValue(parameters[11]);

            // The array holds thirteen values: 1, the eight descriptive arguments, dvz, ay, yil
            // and ayBitis. For example, dvz sits at position 9, as it does in MUH_BAKIYE_DOVIZ.
            var result = GetFormulaResult("Nmuhtopdoviz", new object[] { 1, cari, cariisim, gelirgider, muhkod, ozelkod1, ozelkod2, ozelkod3, proje, dvz, ay, yil, ayBitis });
            return result;
        }
    }
}
