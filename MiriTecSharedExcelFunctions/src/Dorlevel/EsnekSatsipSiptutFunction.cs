/*
 * Exposes ESNEK_SATSIP_SIPTUT as a spreadsheet function that takes 27 arguments of any type.
 * EvaluateFunction reads position 24 with GetIntParameterValue and the rest with
 * GetParameterValue. It then passes all 27 values to GetFormulaResult under the key
 * "Nesneksiptut", in order, with nothing inserted. The constructor forwards its three values to
 * FunctionBase and the class keeps no state. The declared array and the reads in EvaluateFunction
 * both span positions 0 to 26, so they change together.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekSatsipSiptutFunction : FunctionBase
    {
        /// <summary>
        /// Same literal for every instance; unrelated to the "Nesneksiptut" key passed in the call.
        /// </summary>
        public override string FunctionName { get { return "ESNEK_SATSIP_SIPTUT"; } }

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Holds 27 Any-typed entries, built anew on each read. Entry n matches
                // parameters[n], so changing the count here needs the same change to the reads.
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
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any),              
                    new ParameterInfo(ParameterType.Any)              
                };
            }
        }
        /// <summary>
        /// Only hands its three values to FunctionBase.
        /// </summary>
        public EsnekSatsipSiptutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {

        }
        /// <summary>
        /// Indexes up to position 26, so a list of fewer than 27 arguments throws before
        /// GetFormulaResult runs. Nothing is validated here.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            Object stokkodu = GetParameterValue(parameters[0]);
            Object barkod = GetParameterValue(parameters[1]);
            Object depono = GetParameterValue(parameters[2]);
            // Positions 3 to 12 are ba_bak_birbel1-5 then ba_bak_genbel1-5, and positions 13 to 22
            // repeat that shape with ba_son_. Each group is sent in this order.
            Object ba_bak_birbel1 = GetParameterValue(parameters[3]);
            Object ba_bak_birbel2 = GetParameterValue(parameters[4]);
            Object ba_bak_birbel3 = GetParameterValue(parameters[5]);
            Object ba_bak_birbel4 = GetParameterValue(parameters[6]);
            Object ba_bak_birbel5 = GetParameterValue(parameters[7]);
            Object ba_bak_genbel1 = GetParameterValue(parameters[8]);
            Object ba_bak_genbel2 = GetParameterValue(parameters[9]);
            Object ba_bak_genbel3 = GetParameterValue(parameters[10]);
            Object ba_bak_genbel4 = GetParameterValue(parameters[11]);
            Object ba_bak_genbel5 = GetParameterValue(parameters[12]);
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
            Object ba_gun = GetParameterValue(parameters[23]);
            // Unlike its neighbours, this value is an int produced by GetIntParameterValue; what
            // an empty or text cell becomes is decided there.
            int ba_dondur = GetIntParameterValue(parameters[24]);
            // Positions 25 and 26 come after the int, so the call ends with ba_dondur,
            // ba_parti_kodu, ba_lot_no.
            Object ba_parti_kodu = GetParameterValue(parameters[25]);
            Object ba_lot_no = GetParameterValue(parameters[26]);

            // Positional call with the key, the constant "7" and 27 values. Arguments in A1 to AA1
            // leave in the same sequence, with Y1, at position 24, already converted to int.
            // Moving any variable here shifts all values after it.
            ParameterValue result = GetFormulaResult("Nesneksiptut", "7", stokkodu, barkod, depono, ba_bak_birbel1, ba_bak_birbel2, ba_bak_birbel3, ba_bak_birbel4
                                    , ba_bak_birbel5, ba_bak_genbel1, ba_bak_genbel2, ba_bak_genbel3, ba_bak_genbel4, ba_bak_genbel5, ba_son_birbel1, ba_son_birbel2, ba_son_birbel3, ba_son_birbel4, ba_son_birbel5
                                    , ba_son_genbel1, ba_son_genbel2, ba_son_genbel3, ba_son_genbel4, ba_son_genbel5, ba_gun, ba_dondur, ba_parti_kodu, ba_lot_no);
            // Handed back exactly as GetFormulaResult returns it.
            return result;

        }
    }
}
