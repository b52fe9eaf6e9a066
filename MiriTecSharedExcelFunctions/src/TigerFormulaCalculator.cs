/*
 * Loads a workbook from raw file bytes, equips it with a fixed set of custom spreadsheet
 * functions, and reads a table template out of it after a full recalculation. The constructor
 * stores the unit of work, bridge client, session id and instance name, wraps the bytes in an
 * OfficeApiHelper, and then calls RegisterFunctions. RegisterFunctions builds one function object
 * per formula and hands all bridge-backed ones the same TigerFunctionsMap plus the stored bridge
 * settings. It stamps each with the cancellation token and adds it to the workbook unless its name
 * is already present. GetTableTemplate then recalculates and extracts results, and Dispose
 * releases the helper that owns the workbook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.Spreadsheet;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Helpers;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using MiriTec.Shared.ExcelFunctions.Tiger;

namespace MiriTec.Shared.ExcelFunctions
{
    /// <summary>
    /// Owns the OfficeApiHelper created in its constructor; callers should dispose the calculator
    /// when done so that the helper, and the workbook it holds, are released.
    /// </summary>
    public class TigerFormulaCalculator: IFormulaCalculator, IDisposable
    {
        /// <summary>
        /// Created from fileData in the constructor and disposed by Dispose(bool); every workbook
        /// access in this class, in RegisterFunctions and GetTableTemplate, goes through it.
        /// </summary>
        private readonly OfficeApiHelper _spreadsheetHelper;
        /// <summary>
        /// Used only to build NorvinoOkuFunction in RegisterFunctions; no other member reads it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Shared by every bridge-backed function created in RegisterFunctions, together with
        /// _sessionId and _instanceName, which are passed unchanged to each of those constructors.
        /// </summary>
        private readonly IBridgeServiceClient _bridgeServiceClient;
        private readonly string _sessionId;
        private readonly string _instanceName;

        /// <summary>
        /// The default token is CancellationToken.None, so functions registered through a
        /// calculator built without a token get a token that can never be signalled.
        /// </summary>
        public TigerFormulaCalculator(IUnitOfWork unitOfWork, IBridgeServiceClient bridgeServiceClient,
            string sessionId, string instanceName, byte[] fileData, CancellationToken ct = default)
        {
            // The four injected values are stored first because RegisterFunctions passes them into
            // every function it constructs; moving registration above these assignments would hand
            // nulls to those constructors.
            _unitOfWork = unitOfWork;
            _bridgeServiceClient = bridgeServiceClient;
            _sessionId = sessionId;
            _instanceName = instanceName;
            // The helper has to exist before RegisterFunctions, which reads
            // _spreadsheetHelper.Workbook; calling it earlier would throw NullReferenceException.
            _spreadsheetHelper = new OfficeApiHelper(fileData);
            // Registration is the last constructor step, so a newly built calculator already has
            // every function in its workbook before GetTableTemplate is called.
            RegisterFunctions(ct);
        }

        /// <summary>
        /// Public, so it can be called again, but a second call does not replace anything. Fresh
        /// instances are built and given the new token, yet any whose name the workbook already
        /// holds is skipped. The previously registered instances, with their earlier token, stay in
        /// use.
        /// </summary>
        public void RegisterFunctions(CancellationToken ct = default)
        {
            // A new map per call; every bridge-backed function built in this call receives this
            // same instance, while NorvinoOkuFunction does not take it.
            var tigerFunctionsMap = new TigerFunctionsMap();

            // Each entry must derive from Cancelable and also implement ICustomFunction. The cast
            // in the loop below throws InvalidCastException for any entry that does not.
            // NorvinoOkuFunction reads from the unit of work rather than from the bridge.
            var customFunctions = new List<Cancelable>
            {
                new AcCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new AcCalcBlFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new AcCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new AcCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new AcInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BdgtCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BdgtInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BmInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BnAcCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BnAcCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BnAcCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BnAcInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BnAcNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new BnInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CBCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CBCalc2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CBCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CBCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CBCNum2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CBInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClDueFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClValFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClVal2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ClValListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ConsInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CSCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CSCalc2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CSCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CSCalcList2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CurrInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CurrNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new CurrNum2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DBCountFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DBInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DeptInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DisCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DisCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DisInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DisNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DISPCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new DivisInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new EMPInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new EMPNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExImInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExpCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExpCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExpInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExpNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExtInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExtNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new ExtStrFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new FAYrNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new FirmInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new InvCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new InvCalc1Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new InvCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new InvCalcList1Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OHPCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OHPCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OHPCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OHPInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OPRInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OrdCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OrdCalc2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new OrdCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new PRDCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new PromInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new PromNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new QCInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new RtgInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SlCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SlClInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SlInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SpcInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SqlInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvCalc2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvCalcList2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SrvPriceFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StCalcFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StCalc2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StCalcListFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StCNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StCNum2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StdAvgCurrFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StdCostFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StdPerInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StdPerValFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StInfo2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StNum2Function(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new StPriceFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SuppInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SuppInfoVrntFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new SysInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new WhInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new WsInfoFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new WsNumFunction(tigerFunctionsMap, _bridgeServiceClient, _sessionId, _instanceName),
                new NorvinoOkuFunction(_unitOfWork),
            };

            // Registration follows list order, which matters only when two entries share a name:
            // the earlier one is added and the later one skipped.
            foreach (var item in customFunctions)
            {
                // The token is assigned to every entry, including ones that are then skipped by
                // the name check below, and it is set before the cast and before any Add.
                item.cancellationToken = ct;
                var customFunction = (ICustomFunction)item;

                // The check is by name through the workbook's own collection. A function already
                // registered under that name, whether from an earlier call or otherwise, is kept,
                // and this instance is dropped.
                if (!_spreadsheetHelper.Workbook.CustomFunctions.Contains(customFunction.Name))
                    _spreadsheetHelper.Workbook.CustomFunctions.Add(customFunction);
            }
        }

        /// <summary>
        /// Returns a NavTable built by the helper for the named worksheet and report;
        /// includeRowData is forwarded unchanged.
        /// </summary>
        public NavSmartLib.Shared.Models.NavTemplates.NavTable GetTableTemplate(string worksheetName, string reportName, bool includeRowData)
        {
            // Recalculates every formula in the workbook before reading, so cells that call the
            // registered functions are evaluated in this session rather than keeping whatever
            // values were loaded with the file. The custom functions are invoked here, once per
            // formula, on each GetTableTemplate call.
            _spreadsheetHelper.Workbook.CalculateFull();
            // Reads from the recalculated workbook, so it must stay after CalculateFull.
            return _spreadsheetHelper.GetTableTemplate(worksheetName, reportName, includeRowData);
        }

        /// <summary>
        /// Standard dispose pattern: managed cleanup happens in Dispose(true), and finalization is
        /// suppressed for this object afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Virtual so a derived class can add its own cleanup; with disposing false nothing is
        /// released, since the only resource held is the managed helper.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The null-conditional call tolerates a helper field that holds null.
            if (disposing)
                _spreadsheetHelper?.Dispose();
        }
    }
}
