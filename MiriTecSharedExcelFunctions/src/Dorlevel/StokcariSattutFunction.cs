/*
 * Exposes STOKCARI_SATTUT, a 22-argument spreadsheet formula that reads its scalar arguments by
 * position. It passes them on with no inserted literals to the procedure named by the inline
 * string "Nstcsattut" via the inherited GetFormulaResult, whose result is returned as the cell
 * value. Relative to STOKCARI_SATMIK, it adds pbelgeilkdvzbakiye, pbelgeortdvzfiyat and
 * pkurusdvzbas and drops pbkdvzdc and pbkdvzadi. This mirrors how STOKCARI_KARTUT differs from
 * STOKCARI_KARMIK. The constructor only hands its dependencies to FunctionBase.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using MiriTec.Shared.Util;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokcariSattutFunction : FunctionBase
    {
        public StokcariSattutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// This is the name sheet formulas use to call the function, so renaming it leaves existing
        /// formulas that use the old name unresolved.
        /// </summary>
        public override string FunctionName => "STOKCARI_SATTUT";

        /// <summary>
        /// Twenty-two scalar slots, none marked Optional. The comments count from 1 and the reads
        /// below count from 0, so 19 pkurusbas is parameters[18] and 22 pdonem is parameters[21].
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //1 pstokknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //2 pstokkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //3 pkutuphano
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //4 pbelgeknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //5 pkasadovizknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //6 pkasadovizkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //7 pbelgenorumlama
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //8 pbelgeilkbakiye
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //9 pbelgeilkdvzbakiye
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //10 pbelgeortfiyat
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //11 pbelgeortdvzfiyat
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //12 ptoplamtutar
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //13 ptoplamdtutar
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //14 ptoplamadet
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //15 pbkegirisknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //16 pbkcarikod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //17 pbkdvzknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //18 pbkdvzkur
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //19 pkurusbas
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //20 pkurustablo
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //21 pkurusdvzbas
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None)  //22 pdonem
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
            var ptoplamtutar = GetParameterValue(parameters[11]);
            var ptoplamdtutar = GetParameterValue(parameters[12]);
            var ptoplamadet = GetParameterValue(parameters[13]);
            var pbkegirisknot = GetParameterValue(parameters[14]);
            var pbkcarikod = GetParameterValue(parameters[15]);
            var pbkdvzknot = GetParameterValue(parameters[16]);
            var pbkdvzkur = GetParameterValue(parameters[17]);
            // pkurusbas (parameters[18]) is read as an integer, while pkurusdvzbas
            // (parameters[20]) goes through the general reader like the rest.
            var pkurusbas = GetIntParameterValue(parameters[18]);
            var pkurustablo = GetParameterValue(parameters[19]);
            var pkurusdvzbas = GetParameterValue(parameters[20]);
            var pdonem = GetParameterValue(parameters[21]);

            // Values go out in exactly the order they were read, 22 in all with nothing inserted
            // after the procedure name. Adding or moving a slot means updating the parameter list,
            // the index reads and this call together, or later values land in the wrong procedure
            // parameters.
            return GetFormulaResult("Nstcsattut", pstokknot, pstokkod, pkutuphano, pbelgeknot, pkasadovizknot, pkasadovizkod, pbelgenorumlama, pbelgeilkbakiye, pbelgeilkdvzbakiye, pbelgeortfiyat, pbelgeortdvzfiyat,
                                     ptoplamtutar, ptoplamdtutar, ptoplamadet, pbkegirisknot, pbkcarikod,
                                     pbkdvzknot, pbkdvzkur, pkurusbas, pkurustablo, pkurusdvzbas, pdonem);
        }
    }
}
