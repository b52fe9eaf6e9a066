/*
 * Defines the spreadsheet function _ACCNUM, which takes five required arguments and returns
 * whatever the inherited GetFormulaResult produces for them. EvaluateFunction uses base-class
 * helpers to convert the first and fifth arguments to int. It reads the second to fourth through
 * GetParameterValue without a fixed type and forwards all five in declared order. The constructor
 * only hands its map, bridge client, session id and instance name to FunctionBase, and the class
 * holds no fields of its own.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class AcCNumFunction : FunctionBase
    {
        public override string FunctionName => "_ACCNUM";

        /// <summary>
        /// Builds a fresh array on each read. The five entries are positional, so
        /// EvaluateFunction's indexes 0 to 4 and the array sent to GetFormulaResult must keep the
        /// same order if a slot is added or moved.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public AcCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object companyId = this.GetParameterValue(parameters[1]);
            object accountNo = this.GetParameterValue(parameters[2]);
            object dimensionCode = this.GetParameterValue(parameters[3]);
            int dimensionEntryNo = this.GetIntParameterValue(parameters[4]);

            var res = this.GetFormulaResult(new object[] { functionCode, companyId, accountNo, dimensionCode, dimensionEntryNo });
            return res;
        }
    }
}
