/*
 * Registers the spreadsheet function SATSIP_BAKIYE_MIK, which takes 23 arguments of any type and
 * yields whatever the inherited GetFormulaResult returns for the key "Nsipbakmik". The constructor
 * only forwards the bridge client, session id and instance name to FunctionBase, so the class
 * keeps no state of its own. On each evaluation every argument is read through GetParameterValue.
 * The values are then packed in order behind a leading "7", with a literal 0 placed before the
 * last two, and sent in one call.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class SatsipBakiyeMikFunction : FunctionBase
    {
        public override string FunctionName
        {
            // Formulas in a sheet call the function by this exact string.
            get { return "SATSIP_BAKIYE_MIK"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // A fresh 23-entry array is built on every read. Its length sets how many
                // arguments the function declares, and it has to match the 23 reads in
                // EvaluateFunction, so adding or removing an entry here needs the same change
                // there.
                return new ParameterInfo[]
                {
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any)
                };
            }
        }

        public SatsipBakiyeMikFunction(IBridgeServiceClient bridgeServiceClient, String sessionId, String instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Indexes 0 to 22 are read, so the list must hold at least 23 entries for these reads
            // to succeed.
            var D1 = GetParameterValue(parameters[0]);
            var D2 = GetParameterValue(parameters[1]);
            var D3 = GetParameterValue(parameters[2]);
            var D4 = GetParameterValue(parameters[3]);
            var D5 = GetParameterValue(parameters[4]);
            var D6 = GetParameterValue(parameters[5]);
            var D7 = GetParameterValue(parameters[6]);
            var D8 = GetParameterValue(parameters[7]);
            var D9 = GetParameterValue(parameters[8]);
            var D10 = GetParameterValue(parameters[9]);
            var D11 = GetParameterValue(parameters[10]);
            var D12 = GetParameterValue(parameters[11]);
            var D13 = GetParameterValue(parameters[12]);
            var D14 = GetParameterValue(parameters[13]);
            var D15 = GetParameterValue(parameters[14]);
            var D16 = GetParameterValue(parameters[15]);
            var D17 = GetParameterValue(parameters[16]);
            var D18 = GetParameterValue(parameters[17]);
            var D19 = GetParameterValue(parameters[18]);
            var D20 = GetParameterValue(parameters[19]);
            var D21 = GetParameterValue(parameters[20]);
            var D22 = GetParameterValue(parameters[21]);
            var D23 = GetParameterValue(parameters[22]);

            // The array has 25 entries: "7" at index 0, D1 to D21 at indexes 1 to 21, the literal
            // 0 at index 22, and D22 and D23 at indexes 23 and 24. The evaluation context is not
            // passed on.
            var result = GetFormulaResult("Nsipbakmik", new object[] { "7", D1, D2, D3, D4, D5, D6, D7, D8, D9, D10, D11, D12, D13, D14, D15, D16, D17, D18, D19, D20, D21, 0, D22, D23 });
            // The result of GetFormulaResult goes back to the sheet unchanged, with no check or
            // conversion here.
            return result;
        }
    }
}
