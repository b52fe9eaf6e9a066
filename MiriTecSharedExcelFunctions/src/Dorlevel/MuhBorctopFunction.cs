/*
 * Defines the spreadsheet function MUH_BORCTOP, which forwards ten cell arguments to the remote
 * formula "Nmuhtop" and returns its answer. The engine finds the function by FunctionName,
 * validates the call against the ten Required entries of FunctionParameters, then calls
 * EvaluateFunction. There each argument is read by position through the FunctionBase helpers and
 * placed after the leading selector 1 in the array given to GetFormulaResult. Construction only
 * hands the bridge client, session id and instance name to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet function MUH_BORCTOP: ten required filters passed to "Nmuhtop" with leading
    /// selector 1.
    /// </summary>
    public class MuhBorctopFunction : FunctionBase
    {
        public override string FunctionName
        {
            // The name typed in cell formulas; it is independent of the remote formula name used
            // in EvaluateFunction.
            get { return "MUH_BORCTOP"; }
        }

        /// <summary>
        /// All ten arguments are Array and Required, so a call with fewer arguments does not match
        /// this declaration.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Ten entries, matched one to one with the indexes read below.
                return new ParameterInfo[] {
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required ),
					new ParameterInfo( ParameterType.Array, ParameterAttributes.Required )
				};
            }
        }

        /// <summary>
        /// Holds no fields; the three constructor arguments are passed straight to FunctionBase.
        /// </summary>
        public MuhBorctopFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Positions 0 to 7 are read in the same order they are declared and later sent, so the
            // remote call receives them unchanged in sequence.
            var cari = GetParameterValue(parameters[0]);
            var cariisim = GetParameterValue(parameters[1]);
            var gelirgider = GetParameterValue(parameters[2]);
            var muhkod = GetParameterValue(parameters[3]);
            var ozelkod1 = GetParameterValue(parameters[4]);
            var ozelkod2 = GetParameterValue(parameters[5]);
            var ozelkod3 = GetParameterValue(parameters[6]);
            var proje = GetParameterValue(parameters[7]);
            // Month and year are passed as read.
            var ay = GetParameterValue(parameters[8]);
            var yil = GetParameterValue(parameters[9]);

            // Leading 1 is the only difference from MUH_BAKIYE, which sends 3 with the same
            // filters in the same order.
            var result = GetFormulaResult("Nmuhtop", new object[] { 1, cari, cariisim, gelirgider, muhkod, ozelkod1, ozelkod2, ozelkod3, proje, ay, yil });
            // Whatever GetFormulaResult yields is returned as the cell value without further
            // handling here.
            return result;
        }
    }
}
