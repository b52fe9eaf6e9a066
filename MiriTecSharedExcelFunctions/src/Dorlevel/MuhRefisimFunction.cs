/*
 * Provides the spreadsheet function MUH_REFISIM. It reads two cell arguments and passes them to
 * the inherited GetFormulaResult under procedure name "Nrefkod" with selector 2, returning that
 * result. MUH_REFKOD in this document does the same but uses selector 1.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhRefisimFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_REFISIM"; } }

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

        public MuhRefisimFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object RefNo = base.GetParameterValue(parameters[0]);
            object FirmaCode = base.GetParameterValue(parameters[1]);

            // Here the selector comes first, ahead of the sheet arguments, which keep their sheet
            // order. The MUH_MIZAN functions put their selector last instead.
            ParameterValue result = GetFormulaResult("Nrefkod", 2, RefNo, FirmaCode);

            return result;
        }
    }
}
