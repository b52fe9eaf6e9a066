/*
 * Typed variant of the bridge-calling base: it sends the same request but converts a successful
 * response into a numeric, boolean or text ParameterValue according to TResult.
 */
using System;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;

namespace MiriTec.Shared.ExcelFunctions
{
    public abstract class FunctionBase<TResult> : FunctionBase
    {
        /// <summary>
        /// The base class keeps its copies private, so this class stores its own constructor
        /// arguments to build the request.
        /// </summary>
        private readonly IBridgeServiceClient _bridgeServiceClient;
        private readonly string _sessionId;
        private readonly string _instanceName;

        protected Type ResultType => typeof(TResult);

        protected FunctionBase(IBridgeFunctionsMap functionsMap, IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) :
            base(functionsMap, bridgeServiceClient, sessionId, instanceName)
        {
            _bridgeServiceClient = bridgeServiceClient;
            _sessionId = sessionId;
            _instanceName = instanceName;
        }

        /// <summary>
        /// Overrides only the parameter-only overload, so calls that pass an explicit method name
        /// still go to the base and return text.
        /// </summary>
        protected override ParameterValue GetFormulaResult(params object[] parameters)
        {
            CheckCancelation();
            var bridgeMethodResponseResult = AsyncHelper.RunSync(() => _bridgeServiceClient.GetFormulaResultAsync(new BridgeFunctionRequest { MethodName = MethodName, Parameters = parameters, InstanceName = _instanceName, SessionId = _sessionId }));
            if (!bridgeMethodResponseResult.Succeeded)
                return ParameterValue.ErrorValueNotAvailable;

            if (ResultType == typeof(double) || ResultType == typeof(int) || ResultType == typeof(decimal))
                return new ParameterValue { NumericValue = System.Convert.ToDouble(bridgeMethodResponseResult.Data.Value) };
            if (ResultType == typeof(bool))
                return new ParameterValue { BooleanValue = System.Convert.ToBoolean(bridgeMethodResponseResult.Data.Value) };
            
            return new ParameterValue { TextValue = bridgeMethodResponseResult.Data.Value.ToString() };
        }
    }
};
