/*
 * Exposes _STDAVGCURR with three arguments; each is converted for its slot and passed in order to
 * the inherited GetFormulaResult, whose value is returned unchanged.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa
  /// Fecha
  /// Est - Estado de Coste
  /// </summary>
  public class StdAvgCurrFunction : FunctionBase
  {
    public override string FunctionName { get { return "_STDAVGCURR"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Three value slots, indexes 0 to 2.
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
        };
      }
    }
    public StdAvgCurrFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Only slot 0 uses the int reader. The cost state in slot 2 goes through the plain reader,
    /// whereas _STINFO, _STDPERINFO and _STDPERVAL read that slot as an int.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var stateCode = GetParameterValue(parameters[2]);

      var parameterValue = GetFormulaResult(company, date, stateCode);
      return parameterValue;
    }
  }
}
