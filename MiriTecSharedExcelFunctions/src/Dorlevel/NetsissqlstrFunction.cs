/*
 * Defines the NETSISSQLSTR spreadsheet function: 11 required value arguments, each converted with
 * GetParameterValue and sent in order to GetFormulaResult as "Nnetsissqlyazstr". It matches
 * NETSISSQL in arity, conversion and payload layout; the target name string is the only
 * difference, so a layout change made in one is not picked up by the other. The constructor
 * forwards the client, session id and instance name to FunctionBase without storing anything here.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class NetsissqlstrFunction : FunctionBase
    {
        public override string FunctionName => "NETSISSQLSTR";

        /// <summary>
        /// The eleven entries, in order, define what EvaluateFunction may index. Keep the count
        /// equal to the highest index read plus one.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Each argument is marked Required; none is optional.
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
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public NetsissqlstrFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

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

            // No constant prefix: payload index i holds argument i+1. For example, the eleventh
            // argument is prm11 at index 10.
            var result = GetFormulaResult("Nnetsissqlyazstr", new object[] {
                prm1, prm2, prm3, prm4, prm5, prm6, prm7, prm8, prm9, prm10, prm11
            });

            // Whatever GetFormulaResult returns becomes the cell value.
            return result;
        }
    }
}
