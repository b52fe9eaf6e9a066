/*
 * Defines the BSENCEK_GENTUT spreadsheet formula. The DevExpress engine matches calls by
 * FunctionName, uses the nine Required entries of FunctionParameters to describe the arguments,
 * and then calls EvaluateFunction. That method reads each argument, converting only the seventh to
 * an integer. It passes all nine in the same order to GetFormulaResult under the name "Nbscgentut"
 * and returns the result unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class BsencekGentutFunction : FunctionBase
    {
        public override string FunctionName => "BSENCEK_GENTUT";

        /// <summary>
        /// Expression-bodied, so each read builds a new array; the order of the entries fixes which
        /// index EvaluateFunction reads for each argument.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: s/c (sıcak/cari)
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: sicakcaridepokod
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: saha (stok_kodu/starihsicakcari_depo)
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            //p4: sicakcarikod
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p5: belgenotip
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p6: belgeseri
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p7: keytipi
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p8: widyilstr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p9: widayistr
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        /// <summary>
        /// Only forwards the bridge client, session id and instance name to FunctionBase; no state
        /// is kept here.
        /// </summary>
        public BsencekGentutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Indexes 0 to 8 follow the declared order, so a parameter added or moved above must
            // be matched here and in the array passed to GetFormulaResult.
            var p1 = GetParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            var p6 = GetParameterValue(parameters[5]);
            var p7 = GetIntParameterValue(parameters[6]);
            var p8 = GetParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);

            var result = GetFormulaResult("Nbscgentut", new object[] { p1, p2, p3, p4, p5, p6, p7, p8, p9 });
            return result;
        }
    }
}
