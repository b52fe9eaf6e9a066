/*
 * Exposes _STCALCLIST with ten arguments. EvaluateFunction turns each slot into a value with a
 * reader picked for that slot and passes all ten, in slot order, to the inherited
 * GetFormulaResult; the result goes back to the spreadsheet unchanged. Its first seven slots are
 * read exactly as _STCALC reads its seven, so the readers differ only in the three extra plain
 * slots.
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
  /// Parámetro adicional 7
  /// </summary>
  public class StCalcListFunction : FunctionBase
  {
    public override string FunctionName { get { return "_STCALCLIST"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Ten slots; adding or removing one needs the matching index change in EvaluateFunction.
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
          new ParameterInfo(ParameterType.Value),
          new ParameterInfo(ParameterType.Value)
        };
      }
    }
    public StCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Int reader for slots 0 and 5, date-time for 2 and 3, plain for the rest. Local names begin
    /// at par2 for slot 5 and are positional only.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var dateTime = GetDateTimeParameterValue(parameters[2]);
      var value = GetDateTimeParameterValue(parameters[3]);
      var parameterValue1 = GetParameterValue(parameters[4]);
      var par2 = GetIntParameterValue(parameters[5]);
      var par3 = GetParameterValue(parameters[6]);
      var par4 = GetParameterValue(parameters[7]);
      var par5 = GetParameterValue(parameters[8]);
      var par6 = GetParameterValue(parameters[9]);

      var parameterValue = GetFormulaResult(company, date, dateTime, value, parameterValue1, par2, par3, par4, par5, par6);
      return parameterValue;
    }
  }
}
