/*
 * Defines the BSENCEK_ODENMEMIS formula: six Required arguments are read in declared order, with
 * the fourth converted to an integer. They are passed together to GetFormulaResult as
 * "Nbscodenmemis", whose result becomes the formula's value.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class BsencekOdenmemisFunction : FunctionBase
    {
        public override string FunctionName => "BSENCEK_ODENMEMIS";

        /// <summary>
        /// Position in this array is the contract with EvaluateFunction: the entry commented pN is
        /// read from parameters[N-1].
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
                //p1: s/c (sıcak/cari)
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p2: sicakcaridepokod
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p3: saha (stok_kodu/starihsicakcari_depo)
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p4: belge_no
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p5: belgeseri
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

                //p6: keytipi
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        /// <summary>
        /// The constructor adds nothing beyond handing its three dependencies to FunctionBase.
        /// </summary>
        public BsencekOdenmemisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
           : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var p1 = GetParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            // Only the fourth argument is read as an integer; the others keep whatever form
            // GetParameterValue returns.
            var p4 = GetIntParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            var p6 = GetParameterValue(parameters[5]);

            // The call receives p1 to p6 positionally, so the array must mirror the declaration
            // order.
            var result = GetFormulaResult("Nbscodenmemis", new object[] { p1, p2, p3, p4, p5, p6});
            return result;
        }
    }
}
