/*
 * Defines the CARI_ALACTUT formula as a direct pass-through. The DevExpress engine calls
 * EvaluateFunction with ten Required arguments, which are read in declared order and sent as one
 * array to GetFormulaResult under the name "Ncralactut". The sixth argument is the only one
 * converted to an integer, and the call's result is returned as the cell value without further
 * handling.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariAlactutFunction : FunctionBase
    {
        public override string FunctionName => "CARI_ALACTUT";

        /// <summary>
        /// Ten entries are read back by index 0 to 9; the pN comments give the position each one
        /// must keep.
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
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        /// <summary>
        /// FunctionBase receives the bridge client, session id and instance name; this subclass
        /// stores nothing itself.
        /// </summary>
        public CariAlactutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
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
            // Only the sixth argument is integer-converted, as in the CARI_BORCTUT and CARI_BAKIYE
            // formulas.
            var p6 = GetIntParameterValue(parameters[5]);
            var p7 = GetParameterValue(parameters[6]);
            var p8 = GetParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);
            var p10 = GetParameterValue(parameters[9]);

            // Element order in this array must match the declaration order, since the named call
            // takes the ten values positionally.
            var result = GetFormulaResult("Ncralactut", new object[] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10 });
            return result;
        }
    }
}
