/*
 * Exposes ESNEK_SATSIP_BAKIYE_MIK as a spreadsheet function that takes 25 arguments of any type.
 * EvaluateFunction converts each argument with GetParameterValue. It then passes them to
 * GetFormulaResult under the key "Nesneksipbakmik", in incoming order, with a literal 0 added
 * before the last two. The constructor only forwards its three values to FunctionBase, and the
 * class keeps no fields. The declared parameter array and the indices read in EvaluateFunction
 * both span positions 0 to 24, so they must change together.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    using DevExpress.Spreadsheet;
    using DevExpress.Spreadsheet.Functions;
    public class EsnekSatsipBakiyeMikFunction : FunctionBase
    {
        /// <summary>
        /// A literal, so every instance reports the same name; it is unrelated to the
        /// "Nesneksipbakmik" key sent below.
        /// </summary>
        public override string FunctionName { get { return "ESNEK_SATSIP_BAKIYE_MIK"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // A new array is built on each read, so no caller can alter what later reads see.
                // Entry n lines up with parameters[n] in EvaluateFunction.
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
        /// Hands all three values to FunctionBase unchanged.
        /// </summary>
        public EsnekSatsipBakiyeMikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId
            , string instanceName):base(bridgeServiceClient,sessionId,instanceName)
        {

        }
        /// <summary>
        /// Reads by fixed index, so a list with fewer than 25 entries makes the indexing throw
        /// before GetFormulaResult runs. No argument is checked or combined here.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            Object stokkodu = GetParameterValue(parameters[0]);
            Object barkod = GetParameterValue(parameters[1]);
            Object depono = GetParameterValue(parameters[2]);
            // Positions 3 to 7 and 8 to 12 are two runs of five, birbel then genbel, forwarded in
            // this same order; positions 13 to 22 repeat that shape under ba_son_.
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
            // Positions 23 and 24 go out after the inserted 0, so 26 values leave for the 25 that
            // arrived.
            Object ba_gun = GetParameterValue(parameters[23]);
            Object ba_parti_kodu = GetParameterValue(parameters[24]);
    
      
            // Positional call: the key, the constant "7", the values from positions 0 to 22, a
            // literal 0, then ba_gun and ba_parti_kodu. With cells A1 to Y1 as arguments, the
            // values go out as A1 to W1, 0, X1, Y1. Moving any variable here shifts every later
            // one.
            ParameterValue result = GetFormulaResult("Nesneksipbakmik", "7",stokkodu,barkod,depono,ba_bak_birbel1,ba_bak_birbel2,ba_bak_birbel3,ba_bak_birbel4
                                    ,ba_bak_birbel5,ba_bak_genbel1,ba_bak_genbel2,ba_bak_genbel3,ba_bak_genbel4,ba_bak_genbel5,ba_son_birbel1,ba_son_birbel2,ba_son_birbel3,ba_son_birbel4,ba_son_birbel5
                                    ,ba_son_genbel1,ba_son_genbel2,ba_son_genbel3,ba_son_genbel4,ba_son_genbel5,0, ba_gun,ba_parti_kodu);
            // Returned exactly as GetFormulaResult gives it, with no check or conversion.
            return result;
    
        }
    }
}
