/*
 * Exposes _STNUM2, a four-argument function. EvaluateFunction converts the four slots and forwards
 * them in order to the inherited GetFormulaResult, whose value it returns.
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
  /// Est - Código del Estado
  /// Option - Número de Opción
  /// </summary>
  public class StNum2Function : FunctionBase
  {
    public override string FunctionName { get { return "_STNUM2"; } }
    public override ParameterInfo[] FunctionParameters
    {
      get
      {
        // Four value slots, built into a new array each time the property is read.
        return new[] { new ParameterInfo(ParameterType.Value), 
          new ParameterInfo(ParameterType.Value), 
          new ParameterInfo(ParameterType.Value), 
          new ParameterInfo(ParameterType.Value) };
      }
    }
    public StNum2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
      : base(functionsMap, navBridge, sessionId, instanceName)
    {
    }

    /// <summary>
    /// Readers are int, plain, plain, int, the same as the first four slots of _STCNUM, which adds
    /// a fifth plain argument. The option number in slot 3 goes through the int reader.
    /// </summary>
    public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
    {
      var company = GetIntParameterValue(parameters[0]);
      var date = GetParameterValue(parameters[1]);
      var stateCode = GetParameterValue(parameters[2]);
      var optionNo = GetIntParameterValue(parameters[3]);

      var parameterValue = GetFormulaResult(company, date, stateCode, optionNo);
      return parameterValue;
    }
  }
}
