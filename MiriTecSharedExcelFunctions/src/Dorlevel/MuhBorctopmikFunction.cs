/*
 * Exposes the spreadsheet function MUH_BORCTOPMIK. It reads ten arguments and hands them to
 * GetFormulaResult under the key "Nmuhtopmik", in the same order they were given. Every argument
 * is read with GetParameterValue; none goes through GetIntParameterValue as some sibling functions
 * do.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhBorctopmikFunction : FunctionBase
    {
        public override string FunctionName => "MUH_BORCTOPMIK";

        /// <summary>
        /// There are ten Object slots, and their count and positions must match the fixed reads of
        /// parameters[0] to parameters[9] in EvaluateFunction. Any slot added or removed here means
        /// changing those reads too.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object)
        };

        /// <summary>
        /// The constructor only passes the client, session id and instance name on to FunctionBase;
        /// the class keeps no state of its own.
        /// </summary>
        public MuhBorctopmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var cari = GetParameterValue(parameters[0]);
            var bastar = GetParameterValue(parameters[1]);
            var bittar = GetParameterValue(parameters[2]);
            var dvzkod = GetParameterValue(parameters[3]);
            var evrak = GetParameterValue(parameters[4]);
            var evraksira = GetParameterValue(parameters[5]);
            var evrakmustericari = GetParameterValue(parameters[6]);
            var evrakmusteribas = GetParameterValue(parameters[7]);
            var evrakmusteribitis = GetParameterValue(parameters[8]);
            var cek = GetParameterValue(parameters[9]);

            // The constant 1 sits right after the key and before the ten values, while the other
            // functions here put their constant last. Keep this position, because the values reach
            // GetFormulaResult by position.
            var result = this.GetFormulaResult("Nmuhtopmik", 1, cari, bastar, bittar, dvzkod, evrak, evraksira, evrakmustericari, evrakmusteribas, evrakmusteribitis, cek);

            return result;
        }
    }
}
