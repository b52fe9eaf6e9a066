/*
 * Provides the spreadsheet function MUH_MIZANKUMULEBORCMIK. It gathers nine cell arguments and
 * hands them to the inherited GetFormulaResult with procedure name "Nmizan" and fixed selector 8,
 * then returns that result directly. The constructor does nothing except pass the bridge client,
 * session id and instance name to the base. Its function name and that final number are the only
 * differences from the other MUH_MIZAN functions in this document.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizankumuleborcmikFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANKUMULEBORCMIK"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments, read in EvaluateFunction as indices 0 to 8. Keep
                // the count and order here matched to those reads.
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

        public MuhMizankumuleborcmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // This argument is read through the int conversion; the other eight stay as objects.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // The call does not follow sheet order: doviz (sheet position 8) precedes kod1 to
            // kod4, and selector 8 is passed last.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 8);

            return result;
        }
    }
}
