/*
 * Defines the MUSSIP_TESMIK spreadsheet function, which takes 23 required value arguments and
 * forwards them to GetFormulaResult under the name "Nsiptesmik". The constructor only hands the
 * client, session id and instance name to FunctionBase. FunctionParameters declares the argument
 * list, and EvaluateFunction converts each argument with GetParameterValue and builds the payload
 * array. The payload is not a one-to-one copy of the arguments: a leading "6" and a fixed 0 are
 * spliced in, so argument positions and payload positions differ.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MussipTesmikFunction : FunctionBase
    {
        public override string FunctionName => "MUSSIP_TESMIK";

        /// <summary>
        /// Array order is argument order: entry n describes the nth spreadsheet argument, and
        /// EvaluateFunction reads parameters[n-1] into prmn. Adding or removing an entry needs the
        /// matching change in EvaluateFunction and in its payload.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // One shared Required attribute, so none of the arguments is optional.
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
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public MussipTesmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Reads parameters by fixed indexes 0 to 22, matching the 23 entries of
        /// FunctionParameters.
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
            var prm23 = GetParameterValue(parameters[22]);

            // The payload has 25 entries. Index 0 is "6", indexes 1–21 are prm1–prm21, index 22 is
            // a fixed 0, and indexes 23–24 are prm22 and prm23. So the 22nd spreadsheet argument
            // lands at payload index 23, not 22. Keep the 0 in place when editing, or every later
            // value shifts by one.
            var result = GetFormulaResult("Nsiptesmik", new object[]
            {
                "6",prm1, prm2, prm3, prm4, prm5, prm6, prm7, prm8, prm9, prm10, prm11, prm12, prm13, prm14, prm15, prm16, prm17, prm18, prm19, prm20, prm21, 0, prm22, prm23
            });

            // The value from GetFormulaResult is returned unchanged as the cell result.
            return result;

        }
    }
}
