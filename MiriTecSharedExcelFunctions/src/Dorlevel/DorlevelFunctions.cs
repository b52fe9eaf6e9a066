/*
 * Exposes two Dorlevel spreadsheet functions, BELGE_SAHA and BSENCEK_CIROTUT, as DevExpress custom
 * functions built on FunctionBase. Each one reads its arguments in their declared order. It
 * converts the one numeric selector with GetIntParameterValue and passes the rest on as plain
 * objects. It then hands them to GetFormulaResult together with an explicit bridge method name and
 * returns whatever that call produces. The bridge client, session id and instance name go straight
 * to the base constructor, and neither class keeps state of its own.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Five-argument function whose fourth argument, read as an int, chooses between two bridge
    /// methods before the call is made.
    /// </summary>
    public class BelgeSahaFunction : FunctionBase
    {
        public override string FunctionName => "BELGE_SAHA";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public BelgeSahaFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object parameter1 = GetParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            object parameter3 = GetParameterValue(parameters[2]);
            int parameter4 = GetIntParameterValue(parameters[3]);
            object parameter5 = GetParameterValue(parameters[4]);

            // Selector codes in this array are routed to the numeric method. Any other value,
            // including zero or a negative number, goes to the string method. Adding or removing a
            // code changes which bridge method a sheet formula with that code reaches.
            int[] neededIntRet = { 1, 5, 6, 7, 8, 9 ,10, 11, 12, 13, 14, 15, 16, 17, 18, 22, 25, 26, 27, 28, 33, 34, 35, 36, 37, 38, 41, 42, 44, 51, 52, 53, 55, 56,57, 64, 65, 66, 67, 76, 77, 79, 80, 82, 83 };

            // A linear search of the array that is rebuilt on every evaluation. For example,
            // parameter4 = 7 picks NfaturabilgiNum and parameter4 = 2 picks NfaturabilgiStr.
            string method = neededIntRet.Contains(parameter4) ? "NfaturabilgiNum" : "NfaturabilgiStr";

            ParameterValue result = GetFormulaResult(method, parameter1, parameter2, parameter3, parameter4, parameter5);

            return result;
        }
    }

    public class BsencekCirotutFunction : FunctionBase
    {
        public override string FunctionName => "BSENCEK_CIROTUT";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public BsencekCirotutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            object parameter1 = GetParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            object parameter3 = GetParameterValue(parameters[2]);
            object parameter4 = GetParameterValue(parameters[3]);
            // Only the fifth argument is converted to int. The other six reach GetFormulaResult as
            // the objects returned by GetParameterValue, in the same positions as on the sheet.
            int parameter5 = GetIntParameterValue(parameters[4]);
            object parameter6 = GetParameterValue(parameters[5]);
            object parameter7 = GetParameterValue(parameters[6]);

            ParameterValue result = GetFormulaResult("Nbsccirotut", parameter1, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7);

            return result;
        }
    }
}
