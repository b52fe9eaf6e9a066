/*
 * Registers the spreadsheet function SATSIP_BAKIYE_TUT, which takes 25 arguments of any type and
 * returns the inherited GetFormulaResult for the key "Nsipbaktut". The constructor hands its three
 * values straight to FunctionBase and the class adds no fields. Evaluation reads the arguments one
 * by one: all but the twenty-third go through GetParameterValue, and that one goes through
 * GetIntParameterValue. The values are then forwarded, in order and behind a leading "7", in a
 * single call.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class SatsipBakiyeTutFunction : FunctionBase
    {
        public override string FunctionName
        {
            // Cell formulas refer to the function by this exact string.
            get { return "SATSIP_BAKIYE_TUT"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The 25 entries created here fix the declared argument count. They must stay in
                // step with the 25 reads in EvaluateFunction, so a change to one needs the same
                // change to the other.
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

        public SatsipBakiyeTutFunction(IBridgeServiceClient bridgeServiceClient, String sessionId, String instanceName)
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
            // The twenty-third argument is the only one read through GetIntParameterValue rather
            // than GetParameterValue. Swapping the helper changes the value that reaches index 23
            // of the forwarded array.
            var D23 = GetIntParameterValue(parameters[22]);
            var D24 = GetParameterValue(parameters[23]);
            var D25 = GetParameterValue(parameters[24]);

            // The array has 26 entries: "7" at index 0 and D1 to D25 at indexes 1 to 25. Unlike
            // the quantity functions it has no literal 0 slot, and the evaluation context is not
            // forwarded.
            var result = GetFormulaResult("Nsipbaktut", new object[] { "7", D1, D2, D3, D4, D5, D6, D7, D8, D9, D10, D11, D12, D13, D14, D15, D16, D17, D18, D19, D20, D21, D22, D23, D24, D25 });
            // Whatever GetFormulaResult yields is returned as is.
            return result;
        }
    }
}
