/*
 * Exposes ESNEK_SATSIP_BAKIYE_TUT as a spreadsheet function that takes 27 arguments of any type.
 * EvaluateFunction converts position 24 with GetIntParameterValue and every other position with
 * GetParameterValue. It then passes all 27 values to GetFormulaResult under the key
 * "Nesneksipbaktut", in incoming order, with nothing added. The constructor forwards its three
 * values to FunctionBase and the class holds no state. The declared array and the indices read in
 * EvaluateFunction both span positions 0 to 26 and must change together.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekSatsipBakiyeTutFunction : FunctionBase
    {
        /// <summary>
        /// Fixed literal, the same for every instance and independent of the "Nesneksipbaktut" key.
        /// </summary>
        public override string FunctionName { get { return "ESNEK_SATSIP_BAKIYE_TUT"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Builds 27 Any-typed entries on every read. Entry n matches parameters[n] in
                // EvaluateFunction, so resizing this array without editing the reads puts the two
                // out of step.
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
        /// Passes its three values to FunctionBase unchanged and does nothing more.
        /// </summary>
        public EsnekSatsipBakiyeTutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName ) : base(bridgeServiceClient, sessionId,instanceName)
        {

        }
        /// <summary>
        /// Indexes up to position 26, so a parameters list with fewer than 27 entries throws before
        /// GetFormulaResult is reached.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            Object stokkodu = GetParameterValue(parameters[0]);
            Object barkod = GetParameterValue(parameters[1]);
            Object depono = GetParameterValue(parameters[2]);
            // Positions 3 to 12 are ba_bak_birbel1-5 then ba_bak_genbel1-5, and 13 to 22 repeat
            // that shape with ba_son_. This order is the order in which they are sent.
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
            // The only argument turned into an int; all others stay Object. How an empty or
            // non-numeric cell converts is left to GetIntParameterValue.
            int ba_dondur = GetIntParameterValue(parameters[24]);
            // Positions 25 and 26 follow the int, so the outgoing list ends with ba_dondur,
            // ba_parti_kodu, ba_lot_no.
            Object ba_parti_kodu= GetParameterValue(parameters[25]);
            Object ba_lot_no = GetParameterValue(parameters[26]);
            // Positional call with the key, the constant "7" and 27 values. Cells A1 to AA1 as
            // arguments leave in the same sequence, with Y1, at position 24, already an int.
            // Moving a variable here shifts every later value.
            ParameterValue result = GetFormulaResult("Nesneksipbaktut", "7", stokkodu, barkod, depono, ba_bak_birbel1, ba_bak_birbel2, ba_bak_birbel3, ba_bak_birbel4
                                    , ba_bak_birbel5, ba_bak_genbel1, ba_bak_genbel2, ba_bak_genbel3, ba_bak_genbel4, ba_bak_genbel5, ba_son_birbel1, ba_son_birbel2, ba_son_birbel3, ba_son_birbel4, ba_son_birbel5
                                    , ba_son_genbel1, ba_son_genbel2, ba_son_genbel3, ba_son_genbel4, ba_son_genbel5, ba_gun, ba_dondur, ba_parti_kodu, ba_lot_no);
            // Returned as given, without any check or conversion.
            return result;

        }
    }
}
