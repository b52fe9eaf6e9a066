/*
 * Evaluates the ESNEK_MUSSIP_SIPMIK cell formula. FunctionName and FunctionParameters declare 25
 * Variant arguments. EvaluateFunction reads them by position and passes them to GetFormulaResult
 * in FunctionBase. It names the bridge call through the virtual BridgeMethod, so a subclass
 * changes only the target and reuses the whole argument layout. The result of GetFormulaResult is
 * returned as the cell value, and no state is kept between evaluations.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_MUSSIP_SIPMIK, which sends its 25 arguments to the bridge
    /// "Nesneksipmik" call for received orders ("6"), with a fixed 0 before the project
    /// code.
    /// </summary>
    public class EsnekMussipSipmikFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_MUSSIP_SIPMIK";

        /// <summary>
        /// A new array is built on each read. Entry i matches parameters[i] in EvaluateFunction, so
        /// a subclass that overrides only BridgeMethod inherits exactly these 25 arguments.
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
        /// The bridge call; ESNEK_MUSSIP_BAKIYE_MIK sends the same arguments to "Nesneksipbakmik".
        /// </summary>
        protected virtual string BridgeMethod => "Nesneksipmik";

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public EsnekMussipSipmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[24] without checking the count, so all 25 arguments must be
        /// present. BridgeMethod is read at each evaluation, so an override takes effect here.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var tarihbas = GetParameterValue(parameters[0]);
            var tarihson = GetParameterValue(parameters[1]);
            var crkodbas = GetParameterValue(parameters[2]);
            var crkodson = GetParameterValue(parameters[3]);
            var vadebas = GetParameterValue(parameters[4]);
            var vadeson = GetParameterValue(parameters[5]);
            var testarbas = GetParameterValue(parameters[6]);
            var testarson = GetParameterValue(parameters[7]);
            var crgrkod = GetParameterValue(parameters[8]);
            var crkod1 = GetParameterValue(parameters[9]);
            var crkod2 = GetParameterValue(parameters[10]);
            var crtip = GetParameterValue(parameters[11]);
            var stkodbas = GetParameterValue(parameters[12]);
            var stkodson = GetParameterValue(parameters[13]);
            var yapkodbas = GetParameterValue(parameters[14]);
            var yapkodson = GetParameterValue(parameters[15]);
            var stgrkod = GetParameterValue(parameters[16]);
            var stkod1 = GetParameterValue(parameters[17]);
            var stkod2 = GetParameterValue(parameters[18]);
            var stkod3 = GetParameterValue(parameters[19]);
            var stkod4 = GetParameterValue(parameters[20]);
            var stkod5 = GetParameterValue(parameters[21]);
            // Without the net_brut argument of ESNEK_MUSSIP_BAKIYE_TUT, sube follows the fifth
            // stock code directly at index 22. That formula's indexes from sube on are one higher.
            var sube = GetParameterValue(parameters[22]);
            var projekodu = GetParameterValue(parameters[23]);
            var sirket = GetParameterValue(parameters[24]);
            // The bridge gets 27 values: "6", the 22 arguments up to stkod5, sube, the fixed 0,
            // projekodu and the company. The 0 occupies the position where ESNEK_MUSSIP_BAKIYE_TUT
            // passes its integer dovtur.
            return GetFormulaResult(BridgeMethod, "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }
    }
}
