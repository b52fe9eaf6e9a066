/*
 * Exposes _STCALC, a seven-argument function. The engine reads the name and the seven value slots.
 * EvaluateFunction converts each slot with the reader chosen for it and forwards the converted
 * values in order to the inherited GetFormulaResult, and that value is the cell result.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using ParameterInfo = DevExpress.Spreadsheet.Functions.ParameterInfo;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
  /// <summary>
  /// Empresa - Código de la Empresa
  /// Fecha - Fecha de cálculo
  /// Est - Código de Estado de costo
  /// Artículo - Código del Artículo
  /// Talla - Código de talla
  /// Color - Código de color
  /// Parámetro adicional 5
  /// </summary>
  public class StCalcFunction : FunctionBase
  {
    public override string FunctionName { get { return "_STCALC"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Seven slots, read as indexes 0 to 6.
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

    public StCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Slots 2 and 3 both use the date-time reader, although the summary lists them as state and
    /// article codes; slots 0 and 5 use the int reader and the rest the plain one. The first seven
    /// slots of _STCALCLIST are read with this same pattern.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var dateTime = GetDateTimeParameterValue(parameters[2]);
      var value = GetDateTimeParameterValue(parameters[3]);
      var parameterValue1 = GetParameterValue(parameters[4]);
      var par1 = GetIntParameterValue(parameters[5]);
      var par2 = GetParameterValue(parameters[6]);

      var parameterValue = GetFormulaResult(company, date, dateTime, value, parameterValue1, par1, par2);
      return parameterValue;
    }
  }
}
