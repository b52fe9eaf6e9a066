/*
 * Connects spreadsheet custom functions to a remote bridge service. The spreadsheet engine calls
 * Evaluate, which rejects missing or error arguments and then hands off to the derived
 * EvaluateFunction. Derived classes convert cell arguments with the GetParameterValue helpers and
 * call GetFormulaResult, which checks cancellation and then blocks on the bridge client's
 * asynchronous request, tagged with the session and instance names given at construction. The
 * method sent is either passed explicitly or looked up in the functions map by FunctionName.
 * Parameter and cancellation exceptions escape Evaluate, while any other failure becomes an
 * invalid-value error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.Exceptions;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;

namespace MiriTec.Shared.ExcelFunctions
{
    public abstract class FunctionBase : Cancelable, ICustomFunction
    {
        private readonly IBridgeFunctionsMap _functionsMap;
        private readonly IBridgeServiceClient _bridgeServiceClient;
        private readonly string _sessionId;
        private readonly string _instanceName;

        public abstract string FunctionName { get; }
        public abstract ParameterInfo[] FunctionParameters { get; }

        public ParameterInfo[] Parameters => FunctionParameters;
        public ParameterType ReturnType => ParameterType.Value;
        public string Name => FunctionName;
        public bool Volatile => false;

        /// <summary>
        /// Null when the constructor without a functions map was used, so the parameter-only
        /// GetFormulaResult then sends a null method name.
        /// </summary>
        public string MethodName => _functionsMap?.GetMethodName(FunctionName);

        protected FunctionBase(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
        {
            _bridgeServiceClient = bridgeServiceClient;
            _sessionId = sessionId;
            _instanceName = instanceName;
        }

        protected FunctionBase(IBridgeFunctionsMap functionsMap, IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
        {
            _functionsMap = functionsMap;
            _bridgeServiceClient = bridgeServiceClient;
            _sessionId = sessionId;
            _instanceName = instanceName;
        }

        public ParameterValue Evaluate(IList<ParameterValue> parameters, EvaluationContext context)
        {
            try
            {
                // Too few arguments is an error, not a default: with three declared parameters and
                // two supplied, the result is ErrorInvalidValueInFunction.
                if (parameters.Count < FunctionParameters.Length)
                    return ParameterValue.ErrorInvalidValueInFunction;

                if (parameters.Any(parameter => parameter.IsError))
                    return ParameterValue.ErrorInvalidValueInFunction;

                return EvaluateFunction(parameters, context);
            }
            catch (ExcelParameterException) { throw; }
            catch (OperationCanceledByUserException) { throw; }
            catch
            {
                return ParameterValue.ErrorInvalidValueInFunction;
            }
        }

        public abstract ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context);

        public string GetName(CultureInfo culture) => FunctionName;

        protected ParameterValue GetFormulaResult(string methodName, params object[] parameters)
        {
            CheckCancelation();
            // The async bridge call is run synchronously because the spreadsheet engine expects
            // Evaluate to return a value directly.
            var bridgeMethodResponseResult = AsyncHelper.RunSync(() => _bridgeServiceClient.GetFormulaResultAsync(new BridgeFunctionRequest { MethodName = methodName, Parameters = parameters, InstanceName = _instanceName, SessionId = _sessionId }));
            // On success the response is always returned as text, whatever its type; on failure
            // the value-not-available error is returned.
            return bridgeMethodResponseResult.Succeeded
                ? new ParameterValue { TextValue = bridgeMethodResponseResult.Data.Value.ToString() }
                : ParameterValue.ErrorValueNotAvailable;
        }

        protected virtual ParameterValue GetFormulaResult(params object[] parameters)
        {
            return GetFormulaResult(MethodName, parameters);
        }

        protected object GetParameterValue(ParameterValue value)
        {
            // Checks run in this order, so an empty argument yields an empty string before any
            // other kind is tested; kinds not matched here return null.
            if (value.IsEmpty)
                return string.Empty;

            if (value.IsArray)
                return value.ArrayValue;

            if (value.IsBoolean)
                return value.BooleanValue;

            if (value.IsNumeric)
                return value.NumericValue;

            if (value.IsRange)
            {
                // Only the range's single Value is read, so a range argument is reduced to one
                // cell value.
                var cellValue = value.RangeValue.Value;
                if (cellValue.IsEmpty)
                    return string.Empty;

                if (cellValue.IsText)
                    return cellValue.TextValue;

                if (cellValue.IsNumeric)
                    return cellValue.NumericValue;

                if (cellValue.IsBoolean)
                    return cellValue.BooleanValue;

                if (cellValue.IsDateTime)
                    return cellValue.DateTimeValue;

                return null;
            }

            if (value.IsText)
                return value.TextValue;

            return null;
        }

        protected DateTime GetDateTimeParameterValue(ParameterValue value)
        {
            DateTime dt = value.DateTimeValue;
            // DateTimeValue of MinValue is treated as "not a date", so the text is parsed with the
            // current culture and an unparsable string raises ExcelParameterException, which
            // Evaluate lets through.
            if (dt.Equals(DateTime.MinValue))
            {
                if (!DateTime.TryParse(value.TextValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                {
                    throw new ExcelParameterException($"{value.TextValue} is not valid date for '{CultureInfo.CurrentCulture?.Name}' culture.");
                }
            }

            return dt;
        }

        protected int GetIntParameterValue(ParameterValue value)
        {
            // Convert.ToInt32 rounds doubles to the nearest even integer, so 2.5 becomes 2 and 3.5
            // becomes 4; an empty argument gives an empty string, which throws FormatException.
            return System.Convert.ToInt32(GetParameterValue(value));
        }
    }
}
