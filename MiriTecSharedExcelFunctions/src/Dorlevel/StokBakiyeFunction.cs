/*
 * Registers the spreadsheet function STOK_BAKIYE. EvaluateFunction reads its eight arguments,
 * turns three of them into integers, and hands all eight to GetFormulaResult under the key
 * "Nstbakiye". The result of that call is returned unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary> STOK_BAKIYE(P1;P2;P3;P4;P5;P6;P7;P8) </summary>
    ///
    /// <remarks>
    /// Fonksiyon, bakiye hesaplamak için kullanılır.
    ///
    /// P1	Firma Numarası
    /// P2	Çalışma Yılı
    /// P3	Stok Kodu
    /// P4	Fiyat Listesi Kodu
    /// P5	Seri No
    /// P6	SORT Parametresi
    /// P7	Kayıt Numarası
    /// P8	Depo No(1'den fazla depo seçiminde ';' )
    /// </remarks>
    public class StokBakiyeFunction : FunctionBase
    {
        public override string FunctionName { get { return "STOK_BAKIYE"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // There are eight entries, one for each index from 0 to 7 that EvaluateFunction
                // reads, so adding or removing a parameter means changing those reads too.
                return new ParameterInfo[] {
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

        public StokBakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            //-- Given Parameters
            object P1 = GetParameterValue(parameters[0]);
            object P2 = GetParameterValue(parameters[1]);
            object P3 = GetParameterValue(parameters[2]);
            // P4, P5 and P7 are read as integers; the rest pass through as plain objects.
            int P4 = GetIntParameterValue(parameters[3]);
            int P5 = GetIntParameterValue(parameters[4]);
            object P6 = GetParameterValue(parameters[5]);
            int P7 = GetIntParameterValue(parameters[6]);
            // The call below does not keep the argument order: it sends P1, P2, P3, P6, P7, P4,
            // P5, P8, so the sort parameter and record number come before the price list code and
            // serial number.
            object P8 = GetParameterValue(parameters[7]);
            //-- Given Parameters

            var result = GetFormulaResult("Nstbakiye", P1, P2, P3,
                P6, P7, P4, P5, P8);

            return result;
        }
    }
}
