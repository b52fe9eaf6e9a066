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
  /// Parámetro adicional 2
  /// </summary>
  public class StCNum2Function : FunctionBase
  {
    /// <summary>
    /// Formula name used in sheets. It differs from _STCNUM only by the suffix, so keep the two
    /// distinct.
    /// </summary>
    public override string FunctionName { get { return "_STCNUM2"; } }
    /// <summary>
    /// Six arguments, one more than _STCNUM. EvaluateFunction indexes up to parameters[5].
    /// </summary>
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
        };
      }
    }
    public StCNum2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Unlike _STCNUM, slot 2 is read here with the date-time reader. The two functions do not
    /// convert their shared leading arguments identically.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var dateTime = GetDateTimeParameterValue(parameters[2]);
      var value = GetIntParameterValue(parameters[3]);
      var parameterValue1 = GetParameterValue(parameters[4]);
      var par1 = GetParameterValue(parameters[5]);

      // Six values forwarded by position.
      var parameterValue = GetFormulaResult(company, date, dateTime, value, parameterValue1, par1);
      return parameterValue;
    }
  }
}
