/*
 * Exposes _STDPERINFO with three arguments. EvaluateFunction converts them and passes them in slot
 * order to the inherited GetFormulaResult, returning that value.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la Empresa
  /// Fecha -Fecha del cálculo
  /// Est - Código de Estado decis
  /// </summary>
  public class StdPerInfoFunction : FunctionBase
  {
    public override string FunctionName { get { return "_STDPERINFO"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Three value slots, read as indexes 0 to 2.
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value)
        };
      }
    }
    public StdPerInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Slots 0 and 2 use the int reader and slot 1 the plain one. The readers, slot count and
    /// forwarding match _STINFO and _STDPERVAL exactly, so the three classes differ only in
    /// FunctionName.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var stateCode = GetIntParameterValue(parameters[2]);

      var parameterValue = GetFormulaResult(company, date, stateCode);
      return parameterValue;
    }
  }
}
