/*
 * Defines the ESNEK_MUSSIP_TESTUT spreadsheet function, whose 27 reference arguments and
 * evaluation are laid out exactly like ESNEK_MUSSIP_SIPTUT. The only differences are the function
 * name and the key "Nesneksiptestut" handed to GetFormulaResult. The constructor passes the bridge
 * service client, session id and instance name straight to FunctionBase. EvaluateFunction reads
 * the arguments by index, builds one object array starting with a fixed "6", and returns whatever
 * GetFormulaResult gives back. Because the receiving formula takes its values by position, the
 * declared list, the read indexes and the array order must change together.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.HttpClients;
using DevExpress.Spreadsheet.Functions;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    //Dorlevel için hazırlanan ESNEK_MUSSIP_TESTUT excel metodu
    public class EsnekMussipTestutFunction : FunctionBase
    {

        #region Constructors
        // Constructor
        public EsnekMussipTestutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
        #endregion Constructors

        // Name of our function
        public override string FunctionName => "ESNEK_MUSSIP_TESTUT";

        // Parameters in the list of our function
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //SIpNo 1
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //SIpSatirNo 2
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //MssipTipi 3
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //CariKodu 4
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //CariIsim 5
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Tarih 6
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //SevkTarihi 7
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //CikisTarihi 8
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //TesTarihi 9
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //StokKodu 10
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //StokIsmi 11
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Stok2Nolu 12
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Stok3Nolu 13
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Miktar 14
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Sipnotu 15
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Tutar 16
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //FisNo1 17
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //FisNo2 18
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //SAlAdres 19
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Malaliskodu1 20
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //Malaliskodu2 21
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //SAlTeslim 22
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //SatisTemsili 23
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //EkAlan 24
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //RecNo 25
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None), //TesNotu 26
            new ParameterInfo(ParameterType.Reference, ParameterAttributes.None)  //SatirNotu1234 27
        };
        // Evaluate our function
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Read all parameters
            object SipNo = GetParameterValue(parameters[0]);
            // Reads are positional with an offset of one, so declared argument n comes from
            // parameters[n-1]; here that is the second argument, SipSatirNo.
            object SipSatirNo = GetParameterValue(parameters[1]);
            object MssipTipi = GetParameterValue(parameters[2]);
            object CariKodu = GetParameterValue(parameters[3]);
            object CariIsim = GetParameterValue(parameters[4]);
            object Tarih = GetParameterValue(parameters[5]);
            object SevkTarihi = GetParameterValue(parameters[6]);
            object CikisTarihi = GetParameterValue(parameters[7]);
            object TesTarihi = GetParameterValue(parameters[8]);
            object StokKodu = GetParameterValue(parameters[9]);
            object StokIsmi = GetParameterValue(parameters[10]);
            object Stok2Nolu = GetParameterValue(parameters[11]);
            object Stok3Nolu = GetParameterValue(parameters[12]);
            // Miktar, the fourteenth declared argument, is read from index 13 as a plain object,
            // with no numeric handling in this method.
            object Miktar = GetParameterValue(parameters[13]);
            object Sipnotu = GetParameterValue(parameters[14]);
            object Tutar = GetParameterValue(parameters[15]);
            object FisNo1 = GetParameterValue(parameters[16]);
            object FisNo2 = GetParameterValue(parameters[17]);
            object SAlAdres = GetParameterValue(parameters[18]);
            object Malaliskodu1 = GetParameterValue(parameters[19]);
            object Malaliskodu2 = GetParameterValue(parameters[20]);
            object SAlTeslim = GetParameterValue(parameters[21]);
            object SatisTemsili = GetParameterValue(parameters[22]);
            // EkAlan at index 23 and RecNo at index 24 are the two arguments ESNEK_MUSSIP_TESMIK
            // does not declare, and they are what give this variant 27 arguments against that
            // function's 25.
            object EkAlan = GetParameterValue(parameters[23]);
            // Because of the int read, RecNo is carried forward as an int, while every other
            // argument goes through GetParameterValue and stays an object.
            int RecNo = GetIntParameterValue(parameters[24]);
            object TesNotu = GetParameterValue(parameters[25]);
            // The last read, index 26, needs all 27 declared arguments to be present in the list.
            object SatirNotu1234 = GetParameterValue(parameters[26]);

            // The 28-element array is laid out as follows: index 0 is "6", SipNo is 1,
            // SatisTemsili 23, EkAlan 24, RecNo 25, TesNotu 26 and SatirNotu1234 27. Each argument
            // sits one place above its index in parameters.
            ParameterValue result = GetFormulaResult("Nesneksiptestut", new object[] { "6", SipNo, SipSatirNo, MssipTipi, CariKodu, CariIsim, Tarih, SevkTarihi, CikisTarihi, TesTarihi, StokKodu, StokIsmi, Stok2Nolu, Stok3Nolu, Miktar, Sipnotu, Tutar, FisNo1, FisNo2, SAlAdres, Malaliskodu1, Malaliskodu2, SAlTeslim, SatisTemsili, EkAlan, RecNo, TesNotu, SatirNotu1234 });

            // No check sits between the formula call and the return, so the cell receives exactly
            // what GetFormulaResult returned.
            return result;
        }

        
    }
}
