/*
 * Provides the spreadsheet function MUH_SAHA. It reads three cell arguments and uses the integer
 * second argument to choose between two procedure names. It then passes all three arguments to the
 * inherited GetFormulaResult and returns that result.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhSahaFunction : FunctionBase
    {

        public override string FunctionName { get { return "MUH_SAHA"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value)
                };
            }
        }

        public MuhSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object FirmaCode = base.GetParameterValue(parameters[0]);
            // Read as an int because it is used both to choose the procedure and as an argument
            // passed on.
            int param1 = GetIntParameterValue(parameters[1]);
            object param2 = base.GetParameterValue(parameters[2]);
            // Procedure names are chosen by whether param1 is in this set. For example, 13 selects
            // "NmuhbilgiNum" and 14 selects "NmuhbilgiStr". Any value outside this list falls
            // through to "NmuhbilgiStr".
            int[] num = { 1, 2, 13, 20, 21, 24, 25, 26, 32, 39, 40, 41, 42, 43, 44, 45, 46, 57, 58, 61, 62, 63 };
            var procName = num.Contains(param1) ? "NmuhbilgiNum" : "NmuhbilgiStr";
            // The call keeps sheet order and adds no selector constant, unlike the other functions
            // in this document.
            ParameterValue result = GetFormulaResult(procName, FirmaCode, param1, param2);
            return result;
        }
    }
}
