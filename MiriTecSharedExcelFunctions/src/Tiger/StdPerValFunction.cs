/*
 * Exposes _STDPERVAL, a three-argument function that converts its slots and forwards them in order
 * to the inherited GetFormulaResult, returning that value.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la empresa
  /// Fecha - Fecha del cálculo
  /// Est - Código de Estado de coste
  /// </summary>
  public class StdPerValFunction : FunctionBase
  {
    public override string FunctionName { get { return "_STDPERVAL"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Three value slots; the count is tied to indexes 0 to 2 below.
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
        };
      }
    }
    public StdPerValFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Same readers as _STDPERINFO: int for the company and state slots, plain for the date. The
    /// state code goes through the int reader here but through the plain one in _STDAVGCURR.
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
