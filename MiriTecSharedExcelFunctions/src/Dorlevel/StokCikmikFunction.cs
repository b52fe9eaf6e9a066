/*
 * Registers a spreadsheet formula named STOK_CIKMIK that takes ten scalar arguments and reads them
 * by position. It passes them, with two fixed values added, to the stored procedure named by
 * DataBaseConstant.DORLEVEL.STORED_PROCEDURES.Nstmik through the inherited GetFormulaResult, and
 * that result becomes the cell value. The constructor only hands its dependencies to FunctionBase,
 * and this class keeps no state of its own.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using MiriTec.Shared.Util;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokCikmikFunction : FunctionBase
    {
        public StokCikmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override string FunctionName => "STOK_CIKMIK";

        /// <summary>
        /// Ten scalar slots, each declared with ParameterAttributes.None rather than Optional. The
        /// property builds a new array on every read.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
                 new ParameterInfo(ParameterType.Scalar, ParameterAttributes.None),
        };

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var pstokknot = GetParameterValue(parameters[0]);
            var pstokharno = GetParameterValue(parameters[1]);
            var pkutuphano = GetParameterValue(parameters[2]);
            var pgc = GetParameterValue(parameters[3]);
            // Zero-based slots 4, 7 and 8 go through the integer reader, and every other slot goes
            // through the general reader.
            var pdepokod = GetIntParameterValue(parameters[4]);
            var plocationknot = GetParameterValue(parameters[5]);
            var pcozumknot = GetParameterValue(parameters[6]);
            var pbelgeno = GetIntParameterValue(parameters[7]);
            var pbkknot = GetIntParameterValue(parameters[8]);
            var pgckod = GetParameterValue(parameters[9]);
            // Arguments are positional. A fixed 3 comes before the ten values, and a fixed 0 sits
            // between pdepokod and plocationknot, so the procedure receives 12 values. Moving or
            // dropping either literal shifts every later argument.
            return GetFormulaResult(DataBaseConstant.DORLEVEL.STORED_PROCEDURES.Nstmik, 3, pstokknot, pstokharno, pkutuphano, pgc, pdepokod, 0, plocationknot, pcozumknot, pbelgeno, pbkknot, pgckod);
        }
    }
}
