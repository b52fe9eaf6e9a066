/*
 * Exposes a five-argument spreadsheet function named _STCNUM. The engine takes the name and slot
 * list from the two properties. EvaluateFunction then converts each argument with its own reader
 * and hands them, in slot order, to the inherited GetFormulaResult, whose value is returned
 * unchanged.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la Empresa
  /// Fecha - Fecha del cálculo
  /// Est - Código de Estado
  /// Opt - Número de Opción
  /// Parámetro adicional 1
  /// </summary>
  public class StCNumFunction : FunctionBase
  {
    public override string FunctionName { get { return "_STCNUM"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Five slots, matching the five indexes read in EvaluateFunction; a new array is built on
        // each access.
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
        };
      }
    }
    public StCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Slot 2 goes through the plain reader here, while _STCNUM2 reads it as a date-time; slots 0
    /// and 3 use the int reader.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var stateCode = GetParameterValue(parameters[2]);
      var optionNo = GetIntParameterValue(parameters[3]);
      var parameterValue1 = GetParameterValue(parameters[4]);

      var parameterValue = GetFormulaResult(company, date, stateCode, optionNo, parameterValue1);
      return parameterValue;
    }
  }
}
