using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la Empresa
  /// Fecha - Fecha de cálculo
  /// Est - Código de Estado - 
  /// Por - Tipo de Precio
  /// Artículo - Código de Artículo - Opcional
  /// Talla - Código de Talla - Opcional
  /// Color - Código de Color - Opcional
  /// </summary>
  public class SrvPriceFunction : FunctionBase
  {
    /// <summary>
    /// Name typed in cell formulas to call this function. Renaming it breaks every workbook that
    /// already uses it.
    /// </summary>
    public override string FunctionName { get { return "_SRVPRICE"; } }
    /// <summary>
    /// Seven value arguments, read by position in EvaluateFunction. Adding, removing or reordering
    /// entries must be mirrored there, or the indexes will point at the wrong argument.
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
          new ParameterInfo(ParameterType.Value)
        };
      }
    }
    public SrvPriceFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Reads each argument by its fixed index, converts it with the base-class reader chosen for
    /// that slot, and forwards all seven in the same order. Argument order is the contract with the
    /// bridge.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]); //Empresa
      var date = GetParameterValue(parameters[1]); //Fecha
      var stateCode = GetParameterValue(parameters[2]); //Est - Código de Estado
      var precio = GetParameterValue(parameters[3]); //Por Tipo de Precio
      var articleCode = GetParameterValue(parameters[4]); //OPCIONAL Artículo
      var talla = GetParameterValue(parameters[5]);//OPCIONAL Talla
      var color = GetParameterValue(parameters[6]);//OPCIONAL color

      // Positional call: the order here must match the order the bridge expects for this function
      // name.
      var parameterValue = GetFormulaResult(company, date, 
        stateCode, precio, 
          articleCode, talla, color);
      return parameterValue;
    }
  }
}
