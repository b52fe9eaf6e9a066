/*
 * Provides the spreadsheet function MUH_MIZANKUMULEALACAKMIK. It gathers nine cell arguments and
 * passes them, with procedure name "Nmizan" and fixed selector 7, to the inherited
 * GetFormulaResult, whose result it returns unaltered. The constructor's bridge client, session id
 * and instance name go only to the base class. This class and the other MUH_MIZAN functions here
 * differ only in the function name and that last number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizankumulealacakmikFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANKUMULEALACAKMIK"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments. EvaluateFunction pulls them by index 0 to 8, so
                // adding or removing an entry means updating those reads.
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

        public MuhMizankumulealacakmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // This is the only int-converted argument; all others are forwarded as objects.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // The call does not follow sheet order: doviz (sheet position 8) comes before kod1 to
            // kod4, and selector 7 is passed as the final argument.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 7);

            return result;
        }
    }
}
