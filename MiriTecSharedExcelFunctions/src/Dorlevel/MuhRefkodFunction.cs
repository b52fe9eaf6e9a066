/*
 * Provides the spreadsheet function MUH_REFKOD. It reads two cell arguments and forwards them to
 * the inherited GetFormulaResult under procedure name "Nrefkod" with selector 1, returning the
 * result unchanged. MUH_REFISIM in this document makes the same call with selector 2.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhRefkodFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_REFKOD"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value)
                };
            }
        }

        public MuhRefkodFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object RefNo = base.GetParameterValue(parameters[0]);
            object FirmaCode = base.GetParameterValue(parameters[1]);

            // The selector 1 precedes RefNo and FirmaCode, which stay in sheet order. This layout
            // differs from the MUH_MIZAN functions, which append their selector at the end.
            ParameterValue result = GetFormulaResult("Nrefkod", 1, RefNo, FirmaCode);

            return result;
        }
    }
}
