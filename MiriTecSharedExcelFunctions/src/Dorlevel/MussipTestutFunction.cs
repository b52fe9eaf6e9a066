/*
 * Defines the MUSSIP_TESTUT spreadsheet function. Its 25 required value arguments are converted
 * one by one and sent to GetFormulaResult under the name "Nsiptestut". The constructor passes the
 * client, session id and instance name straight to FunctionBase. FunctionParameters sets the
 * argument list, and EvaluateFunction must read exactly that many entries in the same order.
 * Unlike MUSSIP_TESMIK, every argument maps to the payload in order after a leading "6". The 23rd
 * argument goes through GetIntParameterValue instead of GetParameterValue.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MussipTestutFunction : FunctionBase
    {
        public override string FunctionName => "MUSSIP_TESTUT";

        /// <summary>
        /// Twenty-five entries, one per spreadsheet argument in order. The count must stay in step
        /// with the indexes read in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // One shared Required attribute marks every argument as mandatory.
                var p = ParameterAttributes.Required;
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public MussipTestutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes 0 to 24 map to prm1 to prm25, matching the 25 declared arguments.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var prm1 = GetParameterValue(parameters[0]);
            var prm2 = GetParameterValue(parameters[1]);
            var prm3 = GetParameterValue(parameters[2]);
            var prm4 = GetParameterValue(parameters[3]);
            var prm5 = GetParameterValue(parameters[4]);
            var prm6 = GetParameterValue(parameters[5]);
            var prm7 = GetParameterValue(parameters[6]);
            var prm8 = GetParameterValue(parameters[7]);
            var prm9 = GetParameterValue(parameters[8]);
            var prm10 = GetParameterValue(parameters[9]);
            var prm11 = GetParameterValue(parameters[10]);
            var prm12 = GetParameterValue(parameters[11]);
            var prm13 = GetParameterValue(parameters[12]);
            var prm14 = GetParameterValue(parameters[13]);
            var prm15 = GetParameterValue(parameters[14]);
            var prm16 = GetParameterValue(parameters[15]);
            var prm17 = GetParameterValue(parameters[16]);
            var prm18 = GetParameterValue(parameters[17]);
            var prm19 = GetParameterValue(parameters[18]);
            var prm20 = GetParameterValue(parameters[19]);
            var prm21 = GetParameterValue(parameters[20]);
            var prm22 = GetParameterValue(parameters[21]);
            // Only the 23rd argument is converted with GetIntParameterValue, so it reaches the
            // payload through a different conversion than its neighbours; all the others use
            // GetParameterValue.
            var prm23 = GetIntParameterValue(parameters[22]);
            var prm24 = GetParameterValue(parameters[23]);
            var prm25 = GetParameterValue(parameters[24]);

            // The payload has 26 entries: index 0 is "6" and index n holds prmn for n = 1 to 25,
            // so the 23rd argument sits at payload index 23. No fixed values are inserted between
            // arguments.
            var result = GetFormulaResult("Nsiptestut", new object[]
            {
                "6",prm1, prm2, prm3, prm4, prm5, prm6, prm7, prm8, prm9, prm10, prm11, prm12, prm13,
                prm14, prm15, prm16, prm17, prm18, prm19, prm20, prm21, prm22, prm23, prm24, prm25
            });

            // Returned as produced by GetFormulaResult, with no further conversion.
            return result;            
        }
    }
}
