/*
 * Exposes STOK_TOTCIKMIK, a seventeen-argument spreadsheet function that reads each cell and
 * forwards the values, led by Selector, to the "Nsttot" formula through GetFormulaResult. Selector
 * is a protected virtual property that EvaluateFunction reads on every call. A subclass can
 * therefore override it together with FunctionName to register another function that reuses the
 * same argument handling.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokTotcikmikFunction : FunctionBase
    {
        public override string FunctionName => "STOK_TOTCIKMIK";

        /// <summary>
        /// Seventeen Variant slots, rebuilt on each access. EvaluateFunction indexes 0 to 16, so
        /// the count and the reads below must stay in step.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };      

        /// <summary>
        /// The selector of the "Nsttot" call: 3 for issues, 1 for receipts (STOK_TOTGIRMIK).
        /// </summary>
        protected virtual int Selector => 3;

        /// <summary>
        /// Only hands its arguments to FunctionBase; Selector needs no setup because it is a
        /// property.
        /// </summary>
        public StokTotcikmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetParameterValue(parameters[1]);
            var tarihTipi = GetParameterValue(parameters[2]);
            var tarih = GetParameterValue(parameters[3]);
            // Unlike the Nstmik functions, aylikMi, turTuketim and reverseStok are read with
            // GetParameterValue here.
            var aylikMi = GetParameterValue(parameters[4]);
            var depo = GetParameterValue(parameters[5]);
            var ozelKod = GetParameterValue(parameters[6]);
            var turTuketim = GetParameterValue(parameters[7]);
            var reverseStok = GetParameterValue(parameters[8]);
            var kampanyaIcinStok = GetParameterValue(parameters[9]);
            var newStok = GetParameterValue(parameters[10]);
            // periyotTipi, vadeTarihi and gunSayisi are the only slots read with
            // GetIntParameterValue.
            var periyotTipi = GetIntParameterValue(parameters[11]);
            var subeKodu = GetParameterValue(parameters[12]);
            var stokDepo = GetParameterValue(parameters[13]);
            var vadeTarihi = GetIntParameterValue(parameters[14]);
            var gunSayisi = GetIntParameterValue(parameters[15]);
            var fCampaignCodes = GetParameterValue(parameters[16]);
            // Twenty positional values follow the formula name: Selector, then the seventeen cell
            // values, with a literal 0 inserted after periyotTipi and a fixed literal after
            // gunSayisi. For example, with A1..Q1 as arguments and the default Selector, the call
            // is ("Nsttot", 3, A1 … L1, 0, M1, N1, O1, P1, literal, Q1).
            var result = GetFormulaResult("Nsttot", Selector, firmaKodu, stokKodu, tarihTipi, tarih, aylikMi, depo, ozelKod, turTuketim, reverseStok, kampanyaIcinStok,
                newStok, periyotTipi, 0, subeKodu, stokDepo, vadeTarihi, gunSayisi, "", fCampaignCodes);
            return result;
        }
    }
}
