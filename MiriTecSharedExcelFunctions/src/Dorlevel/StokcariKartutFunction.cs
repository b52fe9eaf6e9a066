/*
 * Exposes STOKCARI_KARTUT, a 24-argument spreadsheet formula that reads its scalar arguments by
 * position and forwards them, followed by a literal 2, to the same Nstokcarikarlilik procedure
 * constant that STOKCARI_KARMIK uses. Compared with that formula, it adds the slots
 * pbelgeilkdvzbakiye, pbelgeortdvzfiyat and pkurusdvzbas, leaves out pbkdvzdc and pbkdvzadi, and
 * inserts no empty string. The result of the inherited GetFormulaResult is returned as the cell
 * value, and the constructor only passes its dependencies to FunctionBase.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using MiriTec.Shared.Util;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokcariKartutFunction : FunctionBase
    {
        public StokcariKartutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// This is the name sheet formulas use to call the function, so renaming it leaves existing
        /// formulas that use the old name unresolved.
        /// </summary>
        public override string FunctionName => "STOKCARI_KARTUT";

        /// <summary>
        /// Twenty-four scalar slots, none marked Optional. The 1-based numbers in the comments map
        /// to zero-based reads below, so 24-pdonem is parameters[23] and 21-pkurusbas is
        /// parameters[20].
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //1-pstokknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //2-pstokkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //3-pkutuphano
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //4-pbelgeknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //5-pkasadovizknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //6-pkasadovizkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //7-belgenorumlama
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //8-belgeilkbakiye
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //9-belgeilkdvzbakiye
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //10-belgeortfiyat
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //11-belgeortdvzfiyat
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //12-toplammaliyet
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //13-toplamadet
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //14-toplammalkarhesabi
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //15-toplamadetkarhesabi
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //16-pbkegirisknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //17-pbkcarikod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //18-pbkdvzknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //19-pbkdvzkur
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //20-pgkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //21-pkurusbas
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //22-pkurustablo
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //23-pkurusdvzbas
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //24-pdonem
        };

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var pstokknot = GetParameterValue(parameters[0]);
            var pstokkod = GetParameterValue(parameters[1]);
            var pkutuphano = GetParameterValue(parameters[2]);
            var pbelgeknot = GetParameterValue(parameters[3]);
            var pkasadovizknot = GetParameterValue(parameters[4]);
            var pkasadovizkod = GetParameterValue(parameters[5]);
            var pbelgenorumlama = GetParameterValue(parameters[6]);
            var pbelgeilkbakiye = GetParameterValue(parameters[7]);
            var pbelgeilkdvzbakiye = GetParameterValue(parameters[8]);
            var pbelgeortfiyat = GetParameterValue(parameters[9]);
            var pbelgeortdvzfiyat = GetParameterValue(parameters[10]);
            var ptoplammaliyet = GetParameterValue(parameters[11]);
            var ptoplamadet = GetParameterValue(parameters[12]);
            var ptoplammalkarhesabi = GetParameterValue(parameters[13]);
            var ptoplamadetkarhesabi = GetParameterValue(parameters[14]);
            var pbkegirisknot = GetParameterValue(parameters[15]);
            var pbkcarikod = GetParameterValue(parameters[16]);
            var pbkdvzknot = GetParameterValue(parameters[17]);
            var pbkdvzkur = GetParameterValue(parameters[18]);
            var pgkod = GetParameterValue(parameters[19]);
            // pkurusbas goes through the integer reader, whereas pkurusdvzbas, two slots later,
            // goes through the general reader.
            var pkurusbas = GetIntParameterValue(parameters[20]);
            var pkurustablo = GetParameterValue(parameters[21]);
            var pkurusdvzbas = GetParameterValue(parameters[22]);
            var pdonem = GetParameterValue(parameters[23]);

            // The trailing 2 is the only literal in this call, so the procedure receives 24 + 1 =
            // 25 values. Because the layout differs from STOKCARI_KARMIK, the same position
            // carries different arguments: the tenth value is pbelgeortfiyat here but
            // ptoplammaliyet there. Any change to the order must match what the shared procedure
            // expects for this trailing value.
            return GetFormulaResult(DataBaseConstant.DORLEVEL.STORED_PROCEDURES.Nstokcarikarlilik, pstokknot, pstokkod, pkutuphano, pbelgeknot, pkasadovizknot, pkasadovizkod, pbelgenorumlama, pbelgeilkbakiye, pbelgeilkdvzbakiye, pbelgeortfiyat, pbelgeortdvzfiyat, ptoplammaliyet, ptoplamadet, ptoplammalkarhesabi, ptoplamadetkarhesabi, pbkegirisknot,
                                     pbkcarikod,
                                    pbkdvzknot, pbkdvzkur, pgkod, pkurusbas, pkurustablo, pkurusdvzbas, pdonem, 2);
        }
    }
}
