/*
 * Exposes ESNEK_STOK_BAKIYE, a spreadsheet function with nine required scalar arguments. They are
 * converted and passed to the base class's GetFormulaResult under the key "Nesnekstbakiye", and
 * its result is returned. Arguments 4, 5 and 7 are read as integers. The order sent to the base
 * call differs from the order in the formula.
 */
using DevExpress.Spreadsheet.Functions;
using Newtonsoft.Json.Linq;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokBakiyeFunction:FunctionBase
    {
        public override string FunctionName => "ESNEK_STOK_BAKIYE";

        /// <summary>
        /// Position in this list is the index read below, so the labels and the reordering in
        /// EvaluateFunction must be kept in step.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stok_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //depo to
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //shubno
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //serino
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //existcount
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stokserinoyes
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //existserino
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //depono from
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stokscycost1
        };

        public EsnekStokBakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var la = GetParameterValue(parameters[0]);
            var lb = GetParameterValue(parameters[1]);
            var lc = GetParameterValue(parameters[2]);
            var ld = GetParameterValue(parameters[3]);
            // Indexes 4, 5 and 7 use GetIntParameterValue; the others keep GetParameterValue.
            var le = GetIntParameterValue(parameters[4]);
            var lf = GetIntParameterValue(parameters[5]);
            var lg = GetParameterValue(parameters[6]);
            var lh = GetIntParameterValue(parameters[7]);
            var li = GetParameterValue(parameters[8]);


            // No leading constant is sent here. For formula arguments A to I, the receiver gets A,
            // B, C, D, G, H, E, F, I. Positions 6 and 7 move ahead of 4 and 5.
            var result = GetFormulaResult("Nesnekstbakiye", new object[] { la, lb, lc, ld, lg, lh, le, lf, li });
            return result;
        }
    }
}
