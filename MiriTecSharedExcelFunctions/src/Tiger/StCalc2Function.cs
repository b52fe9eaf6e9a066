/*
 * Exposes the nine-argument _STCALC2 function. The name and parameter array tell the spreadsheet
 * engine how to call it. EvaluateFunction then converts each of the nine slots with its own reader
 * and passes the nine results, by position, to the inherited GetFormulaResult, returning that
 * value as is. Constructor arguments go straight to the base.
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
  /// Est - Código de Estado de Coste
  /// Parámetro adicional 1
  /// Parámetro adicional 2
  /// Parámetro adicional 3
  /// Parámetro adicional 4
  /// Parámetro adicional 5
  /// Parámetro adicional 6
  /// </summary>
  public class StCalc2Function : FunctionBase
  {
    public override string FunctionName { get { return "_STCALC2"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Nine value slots; the count must stay in step with indexes 0 to 8 in EvaluateFunction.
        return new[]
        {
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value),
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

    public StCalc2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Readers per slot: 0 and 7 int, 2 and 4 date-time, the rest plain. Locals are named after the
    /// reader rather than the listed meaning, so dateTime holds the Est slot.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var dateTime = GetDateTimeParameterValue(parameters[2]);
      var value = GetParameterValue(parameters[3]);
      var parameterValue1 = GetDateTimeParameterValue(parameters[4]);
      var parameter2 = GetParameterValue(parameters[5]);
      var parameterValue3 = GetParameterValue(parameters[6]);
      var par1 = GetIntParameterValue(parameters[7]);
      var par2 = GetParameterValue(parameters[8]);

      // Argument order here is slot order, so swapping two arguments changes what GetFormulaResult
      // receives.
      var parameterValue = GetFormulaResult(company, date, dateTime, value, parameterValue1, parameter2, parameterValue3, par1, par2);
      return parameterValue;
    }
  }
}
