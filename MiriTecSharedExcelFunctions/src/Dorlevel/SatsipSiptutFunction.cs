/*
 * Registers the spreadsheet function SATSIP_SIPTUT, which takes 25 arguments of any type and
 * returns the inherited GetFormulaResult for the key "Nsiptut". The constructor only forwards its
 * three values to FunctionBase, so the class holds no state of its own. Each argument is read in
 * turn: all but the twenty-third go through GetParameterValue, and that one goes through
 * GetIntParameterValue. The values are then passed on in one call behind a leading "7".
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class SatsipSiptutFunction : FunctionBase
    {
        public override string FunctionName
        {
            // Cell formulas refer to the function by this exact string.
            get { return "SATSIP_SIPTUT"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The 25 entries here set the declared argument count. They must stay in step with
                // the 25 reads below, so adding or removing one means changing EvaluateFunction as
                // well.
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
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any)
                };
            }
        }

        public SatsipSiptutFunction(IBridgeServiceClient bridgeServiceClient, String sessionId, String instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {

            // Indexes 0 to 24 are read, so the list must hold at least 25 entries.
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
            // The twenty-third argument alone is read through GetIntParameterValue. Replacing it
            // with GetParameterValue would change the value sent at index 23 of the array.
            var D23 = GetIntParameterValue(parameters[22]);
            var D24 = GetParameterValue(parameters[23]);
            var D25 = GetParameterValue(parameters[24]);

            // The array has 26 entries: "7" at index 0 followed by D1 to D25 at indexes 1 to 25,
            // with no literal 0 slot. The evaluation context is not forwarded.
            var result = GetFormulaResult("Nsiptut", new object[] { "7", D1, D2, D3, D4, D5, D6, D7, D8, D9, D10, D11, D12, D13, D14, D15, D16, D17, D18, D19, D20, D21, D22, D23, D24, D25 });
            // GetFormulaResult's value is returned unchanged.
            return result;
        }
    }
}
