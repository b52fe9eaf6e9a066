/*
 * Provides the spreadsheet function MUH_MIZANKUMULEBORC. It reads nine cell arguments and forwards
 * them to the inherited GetFormulaResult along with procedure name "Nmizan" and fixed selector 6,
 * returning whatever that call yields. The constructor passes the bridge client, session id and
 * instance name only to the base class. Only the function name and that last number set it apart
 * from the other MUH_MIZAN functions here.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizankumuleborcFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANKUMULEBORC"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments. EvaluateFunction reads indices 0 to 8, so this
                // array and those reads must change together.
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

        public MuhMizankumuleborcFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // This argument is converted to int; the others are forwarded unconverted.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // Sheet order is rearranged: doviz (sheet position 8) goes before kod1 to kod4, and
            // the constant 6 is appended at the end.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 6);

            return result;
        }
    }
}
