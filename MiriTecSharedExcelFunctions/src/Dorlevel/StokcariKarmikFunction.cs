/*
 * Exposes STOKCARI_KARMIK, a 23-argument spreadsheet formula that reads its scalar arguments by
 * position. It passes them, with an empty string and a trailing 1 added, to the stored procedure
 * named by DataBaseConstant.DORLEVEL.STORED_PROCEDURES.Nstokcarikarlilik via the inherited
 * GetFormulaResult. STOKCARI_KARTUT calls the same procedure constant with a different argument
 * layout and a trailing 2, so the two formulas share one backend procedure. The class keeps no
 * state, and its constructor passes its dependencies straight to FunctionBase.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using MiriTec.Shared.Util;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokcariKarmikFunction : FunctionBase
    {
        public StokcariKarmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// This is the name sheet formulas use to call the function, so renaming it leaves existing
        /// formulas that use the old name unresolved.
        /// </summary>
        public override string FunctionName => "STOKCARI_KARMIK";

        /// <summary>
        /// The trailing comments number slots from 1, while EvaluateFunction indexes from 0, so
        /// 21-pkurusbas is read as parameters[20]. Adding or removing a slot here means shifting
        /// every index below and the argument list passed on.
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
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //9-belgeortfiyat
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //10-toplammaliyet
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //11-toplamadet
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //12-toplammalkarhesabi
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //13-toplamadetkarhesabi
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //14-pbkegirisknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //15-pbkcarikod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //16-pbkdvzknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //17-pbkdvzdc
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //18-pbkdvzkur
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //19-pbkdvzadi
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //20-pgkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //21-pkurusbas
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //22-pkurustablo
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //23-pdonem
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
            var pbelgeortfiyat = GetParameterValue(parameters[8]);
            var ptoplammaliyet = GetParameterValue(parameters[9]);
            var ptoplamadet = GetParameterValue(parameters[10]);
            var ptoplammalkarhesabi = GetParameterValue(parameters[11]);
            var ptoplamadetkarhesabi = GetParameterValue(parameters[12]);
            var pbkegirisknot = GetParameterValue(parameters[13]);
            var pbkcarikod = GetParameterValue(parameters[14]);
            var pbkdvzknot = GetParameterValue(parameters[15]);
            var pbkdvzdc = GetParameterValue(parameters[16]);
            var pbkdvzkur = GetParameterValue(parameters[17]);
            var pbkdvzadi = GetParameterValue(parameters[18]);
            var pgkod = GetParameterValue(parameters[19]);
            // pkurusbas is the only argument read through the integer reader, and all others go
            // through the general reader.
            var pkurusbas = GetIntParameterValue(parameters[20]);
            var pkurustablo = GetParameterValue(parameters[21]);
            var pdonem = GetParameterValue(parameters[22]);

            // Values are positional. An empty string sits between pkurusbas and pkurustablo, and a
            // literal 1 follows pdonem, giving 23 + 2 = 25 values after the procedure name.
            // STOKCARI_KARTUT sends the same count with its own layout.
            return GetFormulaResult(DataBaseConstant.DORLEVEL.STORED_PROCEDURES.Nstokcarikarlilik, pstokknot, pstokkod, pkutuphano, pbelgeknot, pkasadovizknot, pkasadovizkod, pbelgenorumlama, pbelgeilkbakiye, pbelgeortfiyat, ptoplammaliyet, ptoplamadet, ptoplammalkarhesabi, ptoplamadetkarhesabi, pbkegirisknot,
                                     pbkcarikod,
                                    pbkdvzknot, pbkdvzdc, pbkdvzkur, pbkdvzadi, pgkod, pkurusbas, "", pkurustablo, pdonem, 1);
        }
    }
}
