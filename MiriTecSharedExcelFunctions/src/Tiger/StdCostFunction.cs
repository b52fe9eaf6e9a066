using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la Empresa
  /// Fecha - Fecha del cálculo
  /// Est - Código de Estado de coste
  /// Artículo - Código del Artículo
  /// Talla - Código de la Talla
  /// Color - Código del Color
  /// </summary>
  public class StdCostFunction : FunctionBase
  {
    /// <summary>
    /// Formula name used in sheets.
    /// </summary>
    public override string FunctionName { get { return "_STDCOST"; } }
    /// <summary>
    /// Six arguments. Slots 4 and 5 are read as plain values in EvaluateFunction.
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
          new ParameterInfo(ParameterType.Value)
        };
      }
    }
    public StdCostFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// The last two slots, like the article code in slot 3, are passed as plain values. Keep each
    /// reader tied to its slot when editing.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var stateCode = GetParameterValue(parameters[2]);
      var articleCode = GetParameterValue(parameters[3]);
      var talla = GetParameterValue(parameters[4]);
      var color = GetParameterValue(parameters[5]);

      // Six values forwarded in worksheet order.
      var parameterValue = GetFormulaResult(company, date, stateCode, articleCode, talla, color);
      return parameterValue;
    }
  }
}
