/*
 * Defines the CARI_BAKIYE formula: eight Required arguments are read in declaration order, the
 * sixth as an integer. They are passed as one array to GetFormulaResult named "Ncrbakiye", whose
 * value is returned as is. It shares its first six parameters with CARI_ALACTUT but ends with two
 * different ones instead of four.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariBakiyeFunction : FunctionBase
    {
        public override string FunctionName => "CARI_BAKIYE";

        /// <summary>
        /// Eight entries; reordering them shifts which parameters[] index each value is read from.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: xcursor
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: cariid
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: sicakcarikod
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p4: cariyordur
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p5: tarih1
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p6: widaystr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p7: kayyrstr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p8: minorstr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        /// <summary>
        /// Only hands its three dependencies to FunctionBase.
        /// </summary>
        public CariBakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {

            var p1 = GetParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            // The sixth argument alone goes through GetIntParameterValue.
            var p6 = GetIntParameterValue(parameters[5]);
            var p7 = GetParameterValue(parameters[6]);
            var p8 = GetParameterValue(parameters[7]);

            // p1 to p8 travel positionally, so this array and the declaration list must change
            // together.
            var result = GetFormulaResult("Ncrbakiye", new object[] { p1, p2, p3, p4, p5, p6, p7, p8 });
            return result;
        }
    }
}
