/*
 * Defines the seven-argument spreadsheet function _BNACCNUM. EvaluateFunction reads every argument
 * by position through FunctionBase helpers, turning the first, second, fifth and seventh into int
 * and keeping the third, fourth and sixth untyped. It then forwards all seven in declared order to
 * the inherited GetFormulaResult and returns its result. The constructor only passes the map,
 * bridge client, session id and instance name on to the base class.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BnAcCNumFunction : FunctionBase
    {
        public override string FunctionName => "_BNACCNUM";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public BnAcCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            // Unlike AcCNumFunction, which passes its company argument untyped, this slot is
            // converted to int before forwarding.
            int companyId = this.GetIntParameterValue(parameters[1]);
            object accountNo = this.GetParameterValue(parameters[2]);
            object dimensionCode = this.GetParameterValue(parameters[3]);
            int dimensionEntryNo = this.GetIntParameterValue(parameters[4]);
            object businessUnitFilter = this.GetParameterValue(parameters[5]);
            int direction = this.GetIntParameterValue(parameters[6]);

            // Position in this array is what the base call receives, so keep it aligned with the
            // seven declared parameters.
            var res = this.GetFormulaResult(new object[] { functionCode, companyId, accountNo, dimensionCode, dimensionEntryNo, businessUnitFilter, direction });
            return res;
        }
    }
}
