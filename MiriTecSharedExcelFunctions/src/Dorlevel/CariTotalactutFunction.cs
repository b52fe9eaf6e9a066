/*
 * Defines the CARI_TOTALACTUT formula, a wide pass-through: fourteen Required arguments are read
 * by position and forwarded in declared order to GetFormulaResult as "Ncrtotalactut". Its first
 * ten parameters match CARI_ALACTUT, but here the tenth rather than the sixth is read as an
 * integer, and four more follow. The call's result is returned as the cell value without change.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariTotalactutFunction : FunctionBase
    {
        public override string FunctionName => "CARI_TOTALACTUT";

        /// <summary>
        /// Fourteen entries, each read back from parameters[] at the same position; the pN comments
        /// give the index plus one.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: xcursor
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: cariid
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: sicakcarikod
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p4: cariyordur
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p5: tarih1
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p6: widaystr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p7: gcins__no
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p8: belgenotip
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p9: belgeseri
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p10: keytipi
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p11: minorstr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p12: kayyrstr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p13: doviz
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p14: doviz_ls
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        /// <summary>
        /// All three dependencies go to FunctionBase; the class holds no fields.
        /// </summary>
        public CariTotalactutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var p1 = GetParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            // The sixth argument is taken through the general reader here, whereas CARI_ALACTUT
            // reads its sixth as an integer.
            var p6 = GetParameterValue(parameters[5]);
            var p7 = GetParameterValue(parameters[6]);
            var p8 = GetParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);
            // The tenth argument is the only integer conversion in this method.
            var p10 = GetIntParameterValue(parameters[9]);
            var p11 = GetParameterValue(parameters[10]);
            var p12 = GetParameterValue(parameters[11]);
            var p13 = GetParameterValue(parameters[12]);
            var p14 = GetParameterValue(parameters[13]);

            // The fourteen values are passed positionally, so this array must follow the
            // declaration order exactly; for example, swapping p11 and p12 here would hand the two
            // values to the wrong slots of the named call.
            var result = GetFormulaResult("Ncrtotalactut", new object[] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14 });
            return result;
        }
    }
}
