/*
 * Provides the spreadsheet function MUH_MIZANKUMULEBAKIYEMIK. It takes nine cell arguments and
 * forwards them to the inherited GetFormulaResult with procedure name "Nmizan" and fixed selector
 * 12, returning that result without change. The constructor only relays the bridge client, session
 * id and instance name to the base class. Relative to the other MUH_MIZAN functions in this
 * document, the function name and that final number are the only changes.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizankumulebakiyemikFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANKUMULEBAKIYEMIK"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments. EvaluateFunction reads them positionally from 0
                // to 8, so both places must stay in step.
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

        public MuhMizankumulebakiyemikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // The single argument read as an int; the other eight are passed through as objects.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // The order differs from the sheet: doviz (sheet position 8) is placed before kod1 to
            // kod4, and selector 12 is the last argument.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 12);

            return result;
        }
    }
}
