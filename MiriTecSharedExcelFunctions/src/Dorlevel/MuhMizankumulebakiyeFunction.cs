/*
 * Provides the spreadsheet function MUH_MIZANKUMULEBAKIYE. It reads nine cell arguments and sends
 * them to the inherited GetFormulaResult together with procedure name "Nmizan" and fixed selector
 * 10, then returns that outcome. The constructor simply passes the bridge client, session id and
 * instance name up to the base class. Besides its function name and that final constant, it is
 * identical to the other MUH_MIZAN functions in this document.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizankumulebakiyeFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANKUMULEBAKIYE"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments. EvaluateFunction relies on this exact count and
                // order when it reads indices 0 through 8.
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value)
                };
            }
        }

        public MuhMizankumulebakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object FirmaCode = base.GetParameterValue(parameters[0]);
            object yil = base.GetParameterValue(parameters[1]);
            object devirkasa = base.GetParameterValue(parameters[2]);
            object kod1 = base.GetParameterValue(parameters[3]);
            object kod2 = base.GetParameterValue(parameters[4]);
            object kod3 = base.GetParameterValue(parameters[5]);
            object kod4 = base.GetParameterValue(parameters[6]);
            // Only this argument is converted to int before forwarding; the remaining eight are
            // left as objects.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // Sheet order is not kept: doviz, the eighth sheet argument, is moved ahead of kod1 to
            // kod4, and the constant 10 closes the list.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 10);

            return result;
        }
    }
}
