/*
 * Exposes STOKCARI_SATMIK, a 21-argument spreadsheet formula that reads its scalar arguments by
 * position. It forwards them to the procedure named by the string literal "Nstcsatmik" through the
 * inherited GetFormulaResult and returns that result as the cell value. The procedure name is
 * written inline here rather than looked up in DataBaseConstant. An empty string is inserted
 * before pkurustablo, and no trailing literal is appended. The constructor only forwards the
 * client, session id and instance name to FunctionBase.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using MiriTec.Shared.Util;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokcariSatmikFunction : FunctionBase
    {
        public StokcariSatmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// This is the name sheet formulas use to call the function, so renaming it leaves existing
        /// formulas that use the old name unresolved.
        /// </summary>
        public override string FunctionName => "STOKCARI_SATMIK";

        /// <summary>
        /// Twenty-one scalar slots, none marked Optional. Subtract one from a comment number to get
        /// the index read below, so 19-pkurusbas is parameters[18] and 21-pdonem is parameters[20].
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //1-pstokknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //2-pstokkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //3-pkutuphano
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //4-pbelgeknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //5-pkasadovizknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //6-pkasadovizkod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //7-pbelgenorumlama
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //8-pbelgeilkbakiye
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //9-pbelgeortfiyat
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //10-ptoplamtutar
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //11-ptoplamdtutar
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //12-ptoplamadet
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //13-pbkegirisknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //14-pbkcarikod
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //15-pbkdvzknot
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //16-pbkdvzdc
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //17-pbkdvzkur
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //18-pbkdvzadi
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //19-pkurusbas
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //20-pkurustablo
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None), //21-pdonem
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
            var ptoplamtutar = GetParameterValue(parameters[9]);
            var ptoplamdtutar = GetParameterValue(parameters[10]);
            var ptoplamadet = GetParameterValue(parameters[11]);
            var pbkegirisknot = GetParameterValue(parameters[12]);
            var pbkcarikod = GetParameterValue(parameters[13]);
            var pbkdvzknot = GetParameterValue(parameters[14]);
            var pbkdvzdc = GetParameterValue(parameters[15]);
            var pbkdvzkur = GetParameterValue(parameters[16]);
            var pbkdvzadi = GetParameterValue(parameters[17]);
            // pkurusbas is the only argument read as an integer, and every other slot goes through
            // the general reader.
            var pkurusbas = GetIntParameterValue(parameters[18]);
            var pkurustablo = GetParameterValue(parameters[19]);
            var pdonem = GetParameterValue(parameters[20]);
            // The layout is positional: 21 arguments plus the empty string between pkurusbas and
            // pkurustablo give 22 values after the procedure name. Moving or dropping that empty
            // string shifts pkurustablo and pdonem into the wrong positions.
            return GetFormulaResult("Nstcsatmik", pstokknot,pstokkod,pkutuphano,pbelgeknot,pkasadovizknot,pkasadovizkod,pbelgenorumlama,pbelgeilkbakiye,pbelgeortfiyat,ptoplamtutar,ptoplamdtutar,
                                     ptoplamadet, pbkegirisknot,pbkcarikod,
                                     pbkdvzknot,pbkdvzdc, pbkdvzkur,pbkdvzadi,pkurusbas,"",pkurustablo,pdonem);
        }
    }
}
