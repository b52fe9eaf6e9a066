/*
 * Exposes ESNEK_SATSIP_SIPMIK as a spreadsheet function that takes 25 arguments of any type.
 * EvaluateFunction converts every argument with GetParameterValue. It hands them to
 * GetFormulaResult under the key "Nesneksipmik", in incoming order, with a literal 0 placed before
 * the last two. The constructor only forwards its three values to FunctionBase, and the class has
 * no fields. Positions 0 to 24 appear both in the declared array and in the reads, so the two must
 * be edited together.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    using DevExpress.Spreadsheet;
    using DevExpress.Spreadsheet.Functions;
    public class EsnekSatsipSipmikFunction : FunctionBase
    {
        /// <summary>
        /// Literal name shared by every instance; it has no link to the "Nesneksipmik" key used in
        /// the call.
        /// </summary>
        public override string FunctionName { get { return "ESNEK_SATSIP_SIPMIK"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // A fresh 25-entry array is built per read; entry n pairs with parameters[n] in
                // EvaluateFunction.
                return new ParameterInfo[]
                {
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any)              
                };
            }
        }
        /// <summary>
        /// Forwards the bridge client, session id and instance name to FunctionBase and adds
        /// nothing.
        /// </summary>
        public EsnekSatsipSipmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {

        }
        /// <summary>
        /// Every read uses a fixed index up to 24, so fewer than 25 arguments makes the indexing
        /// throw before any call. Values are passed on without checks.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            Object stokkodu = GetParameterValue(parameters[0]);
            Object barkod = GetParameterValue(parameters[1]);
            Object depono = GetParameterValue(parameters[2]);
            // Positions 3 to 12 are two runs of five, ba_sip_birbel then ba_sip_genbel, in the
            // order they are sent.
            Object ba_sip_birbel1 = GetParameterValue(parameters[3]);
            Object ba_sip_birbel2 = GetParameterValue(parameters[4]);
            Object ba_sip_birbel3 = GetParameterValue(parameters[5]);
            Object ba_sip_birbel4 = GetParameterValue(parameters[6]);
            Object ba_sip_birbel5 = GetParameterValue(parameters[7]);
            Object ba_sip_genbel1 = GetParameterValue(parameters[8]);
            Object ba_sip_genbel2 = GetParameterValue(parameters[9]);
            Object ba_sip_genbel3 = GetParameterValue(parameters[10]);
            Object ba_sip_genbel4 = GetParameterValue(parameters[11]);
            Object ba_sip_genbel5 = GetParameterValue(parameters[12]);
            // Positions 13 to 22 repeat that shape under the ba_son_ prefix.
            Object ba_son_birbel1 = GetParameterValue(parameters[13]);
            Object ba_son_birbel2 = GetParameterValue(parameters[14]);
            Object ba_son_birbel3 = GetParameterValue(parameters[15]);
            Object ba_son_birbel4 = GetParameterValue(parameters[16]);
            Object ba_son_birbel5 = GetParameterValue(parameters[17]);
            Object ba_son_genbel1 = GetParameterValue(parameters[18]);
            Object ba_son_genbel2 = GetParameterValue(parameters[19]);
            Object ba_son_genbel3 = GetParameterValue(parameters[20]);
            Object ba_son_genbel4 = GetParameterValue(parameters[21]);
            Object ba_son_genbel5 = GetParameterValue(parameters[22]);
            // Positions 23 and 24 are sent after the inserted 0, making 26 outgoing values from 25
            // incoming.
            Object ba_gun = GetParameterValue(parameters[23]);
            Object ba_parti_kodu = GetParameterValue(parameters[24]);
 
            // Positional call: the key, the constant "7", positions 0 to 22, a literal 0, then
            // ba_gun and ba_parti_kodu. Arguments in A1 to Y1 therefore go out as A1 to W1, 0, X1,
            // Y1. Reordering any variable here moves every later value.
            ParameterValue result = GetFormulaResult("Nesneksipmik", "7",stokkodu,barkod,depono,ba_sip_birbel1,ba_sip_birbel2,ba_sip_birbel3,ba_sip_birbel4,ba_sip_birbel5
                                    ,ba_sip_genbel1,ba_sip_genbel2,ba_sip_genbel3,ba_sip_genbel4,ba_sip_genbel5,ba_son_birbel1,ba_son_birbel2,ba_son_birbel3,ba_son_birbel4,ba_son_birbel5
                                    ,ba_son_genbel1,ba_son_genbel2,ba_son_genbel3,ba_son_genbel4,ba_son_genbel5,0, ba_gun,ba_parti_kodu);
            // Returned without any check or conversion.
            return result;
        }
    }
}
