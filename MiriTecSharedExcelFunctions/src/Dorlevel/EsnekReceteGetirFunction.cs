/*
 * Defines the ESNEK_RECETE_GETIR spreadsheet function, which takes six reference arguments, reads
 * them by position and passes them in declared order to GetFormulaResult under the key
 * "Nesnekrecetegetir", returning that value as the cell result; the constructor only forwards the
 * bridge service client, session id and instance name to FunctionBase.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;
using DevExpress.Spreadsheet.Functions;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    //Dorlevel için hazırlanan ESNEK_RECETE_GETIR excel metodu
    public class EsnekReceteGetirFunction : FunctionBase
    {
        #region Constructors
        // Constructor
        public EsnekReceteGetirFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
        #endregion Constructors

        // Name of our function
        public override string FunctionName => "ESNEK_RECETE_GETIR";

        // Parameters in the list of our function
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Product 1
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Primary 2
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //LotNo 3
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Kapasite 4
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Miktar 5
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None)  //Tarih 6
        };
        // Evaluate our function
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Read all parameters
            object Product = GetParameterValue(parameters[0]);
            // Each read uses index = declared position - 1, so Primary, declared second, comes
            // from parameters[1].
            object Primary = GetParameterValue(parameters[1]);
            object LotNo = GetParameterValue(parameters[2]);
            object Kapasite = GetParameterValue(parameters[3]);
            object Miktar = GetParameterValue(parameters[4]);
            object Tarih = GetParameterValue(parameters[5]);
            
            // Unlike the ESNEK_MUSSIP functions there is no leading "6", so the array has exactly
            // six elements, from Product at index 0 through Tarih at index 5.
            ParameterValue result = GetFormulaResult("Nesnekrecetegetir", new object[] { Product, Primary, LotNo, Kapasite, Miktar, Tarih});

            // The result goes back to the engine without any check here.
            return result;
        }
    }
}
