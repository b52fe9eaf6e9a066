/*
 * Defines the BSENCEK_NO formula with six Required arguments. EvaluateFunction reads the first as
 * an integer and the other five through the general reader, then returns whatever GetFormulaResult
 * gives for "Nbsclistno" with the six values in declared order.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class BsencekNoFunction : FunctionBase
    {
        public override string FunctionName => "BSENCEK_NO";

        /// <summary>
        /// The six entries here line up one-to-one with parameters[0] to parameters[5] in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: xcursor
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: belgenotip
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: belgeseri
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p4: keytipi
               new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p5: widyilstr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p6: widayistr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)

        };

        public BsencekNoFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Unlike the other arguments, the first goes through GetIntParameterValue, so
            // "Nbsclistno" receives its integer form rather than the value from the general
            // reader.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            var p6 = GetParameterValue(parameters[5]);

            // Argument order in this array is the order the named call receives, so it must mirror
            // the declaration list.
            var result = GetFormulaResult("Nbsclistno", new object[] { p1, p2, p3, p4, p5, p6});
            return result;
        }
    }
}
