/*
 * Provides the spreadsheet function MUH_MIZANKUMULEALACAK. It reads nine cell arguments and
 * forwards them to the inherited GetFormulaResult along with procedure name "Nmizan" and fixed
 * selector 5, returning that result directly. The constructor only forwards the bridge client,
 * session id and instance name to the base class. Apart from the function name and that closing
 * number, it matches the other MUH_MIZAN functions in this document.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizankumulealacakFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANKUMULEALACAK"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments, which EvaluateFunction reads positionally as
                // indices 0 to 8. The two lists have to change together.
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

        public MuhMizankumulealacakFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // Read as an int here. The other eight arguments are passed on without conversion.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // Argument order departs from the sheet: doviz (sheet position 8) precedes kod1 to
            // kod4, and the constant 5 is placed at the end.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 5);

            return result;
        }
    }
}
