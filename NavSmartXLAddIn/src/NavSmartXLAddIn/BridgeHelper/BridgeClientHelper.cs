/*
 * Wraps the asynchronous bridge service client in blocking calls for add-in code that does not
 * await. Each method builds one request object from its arguments and runs the client call through
 * AsyncHelper.RunSync with CancellationToken.None. It then returns the client's Result as it is,
 * so callers must check it for failure themselves. Execute and Function both carry an instance
 * name and session id along with the method name and parameters.
 */
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Helpers;
using System.Threading;

namespace NavSmartXLAddIn.BridgeHelper
{
    public class BridgeClientHelper
    {
        private readonly IBridgeServiceClient _bridgeClient;

        public BridgeClientHelper(IBridgeServiceClient bridgeClient)
        {
            _bridgeClient = bridgeClient;
        }

        /// <summary>
        /// Platform is always sent as "addin", the same value Logout sends.
        /// </summary>
        public Result<BridgeLoginResponse> Login(string username, string password, string[] companies, string language)
        {
            return AsyncHelper.RunSync(() =>
                _bridgeClient.LoginAsync(new BridgeDorlevelLoginRequest
                {
                    Username = username,
                    Password = password,
                    Companies = companies,
                    Language = language,
                    Platform = "addin"
                }, CancellationToken.None));
        }

        /// <summary>
        /// Unlike Function, this call names a target service. Function sends only a method name and
        /// goes to the client's formula-result call.
        /// </summary>
        public Result<BridgeMethodResponse> Execute(string instanceName, string sessionId, string serviceName, string methodName, object[] parameters)
        {
            return AsyncHelper.RunSync(() =>
                _bridgeClient.ExecuteAsync(new BridgeMethodRequest
                {
                    InstanceName = instanceName,
                    SessionId = sessionId,
                    ServiceName = serviceName,
                    MethodName = methodName,
                    Parameters = parameters
                }, CancellationToken.None));
        }

        public Result<BridgeMethodResponse> Function(string instanceName, string sessionId, string methodName, object[] parameters)
        {
            return AsyncHelper.RunSync(() =>
                _bridgeClient.GetFormulaResultAsync(new BridgeFunctionRequest
                {
                    InstanceName = instanceName,
                    SessionId = sessionId,
                    MethodName = methodName,
                    Parameters = parameters
                }, CancellationToken.None));
        }

        /// <summary>
        /// Names the session by numeric user id, not by the session id that Execute and Function
        /// send.
        /// </summary>
        public Result<bool> Logout(int userId)
        {
            return AsyncHelper.RunSync(() =>
                _bridgeClient.LogoutAsync(new BridgeLogoutRequest
                {
                    UserId = userId,
                    Platform = "addin"
                }, CancellationToken.None));
        }
    }
}
