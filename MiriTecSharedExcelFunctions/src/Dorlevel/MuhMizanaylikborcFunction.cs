/*
 * Provides the spreadsheet function MUH_MIZANAYLIKBORC. It reads nine cell arguments and passes
 * them to the inherited GetFormulaResult, together with the procedure name "Nmizan" and the fixed
 * selector 1, and returns that call's result unchanged. The constructor only hands the bridge
 * client, session id and instance name to the base class. Among the MUH_MIZAN functions in this
 * document, the function name and that final number are the only differences.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizanaylikborcFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_MIZANAYLIKBORC"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Declares nine value arguments. EvaluateFunction reads them by index 0 through 8,
                // so any change to this array must be mirrored there.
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

        public MuhMizanaylikborcFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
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
            // This is the only argument converted to int; the other eight are forwarded as untyped
            // objects.
            int doviz = base.GetIntParameterValue(parameters[7]);
            object selectmusteri = base.GetParameterValue(parameters[8]);

            // The order here is not sheet order: doviz (sheet position 8) goes ahead of kod1 to
            // kod4, and the fixed selector 1 comes last.
            ParameterValue result = GetFormulaResult("Nmizan", FirmaCode, yil, devirkasa, doviz, kod1, kod2, kod3, kod4, selectmusteri, 1);

            return result;
        }
    }
}
