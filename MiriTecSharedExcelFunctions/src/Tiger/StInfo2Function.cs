/*
 * Exposes the four-argument _STINFO2 function, which converts its slots and forwards them in order
 * to the inherited GetFormulaResult, returning that result.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la Empresa
  /// Fecha - Fecha del Cálculo
  /// Est - Código de Estado de Coste
  /// Artículo - Código del Artículo
  /// </summary>
  public class StInfo2Function : FunctionBase
  {
    public override string FunctionName { get { return "_STINFO2"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Four value slots, one more than _STINFO, read as indexes 0 to 3.
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value), 
          new ParameterInfo(ParameterType.Value), 
        };
      }
    }
    public StInfo2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Slots 0, 2 and 3 go through the int reader, so the state and article codes reach
    /// GetFormulaResult as that reader's output rather than as plain values; slot 1 stays plain.
    /// The first three readers match those of _STINFO.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var stateCode = GetIntParameterValue(parameters[2]);
      var articleCode = GetIntParameterValue(parameters[3]);

      var parameterValue = GetFormulaResult(company, date, stateCode, articleCode);
      return parameterValue;
    }
  }
}
