/*
 * Loads a spreadsheet from raw bytes, registers a fixed set of custom worksheet functions on its
 * workbook, and reads a table template back out after a full recalculation. The constructor
 * creates the workbook wrapper and then registers the functions right away, so formulas in the
 * file can resolve them before any template is requested. Nearly every function shares one bridge
 * client, session id and instance name, so formula evaluation queries one remote session; one
 * function is built from the unit of work instead. GetTableTemplate recalculates every formula and
 * then extracts the table, so the remote lookups run during that call. Disposing the calculator
 * releases only the workbook wrapper.
 */
using System.Collections.Generic;
using System.Threading;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.NavTemplates;
using MiriTec.Shared.ExcelFunctions.Dorlevel;
using MiriTec.Shared.ExcelFunctions.Tiger;

namespace MiriTec.Shared.ExcelFunctions;

/// <summary>
/// Implements IFormulaCalculator over a single workbook. Each instance owns the workbook built from
/// its file bytes, and disposing it frees that workbook. Dependencies passed in from outside are
/// kept for the instance's lifetime but never disposed here.
/// </summary>
public class DorlevelFormulaCalculator : IFormulaCalculator, System.IDisposable
{
    /// <summary>
    /// Wraps the workbook loaded from the constructor's file bytes. RegisterFunctions and
    /// GetTableTemplate both work on this one workbook, and Dispose releases it.
    /// </summary>
    private readonly OfficeApiHelper _spreadsheetHelper;
    /// <summary>
    /// Used only to build NorvinoOkuFunction when functions are registered. Nothing else in this
    /// class reads it.
    /// </summary>
    private readonly IUnitOfWork _unitOfWork;
    /// <summary>
    /// Shared by every bridge-backed function created in RegisterFunctions, so all their remote
    /// calls go through this one client.
    /// </summary>
    private readonly IBridgeServiceClient _bridgeServiceClient;
    /// <summary>
    /// Passed unchanged to each bridge-backed function, which ties their lookups to the same remote
    /// session.
    /// </summary>
    private readonly string _sessionId;
    /// <summary>
    /// Passed with the session id to each bridge-backed function. This class itself never reads it.
    /// </summary>
    private readonly string _instanceName;

    /// <summary>
    /// The fields are stored before the workbook is loaded and functions are registered, because
    /// RegisterFunctions reads them. The token given here becomes the cancellation token of every
    /// function added during construction.
    /// </summary>
    public DorlevelFormulaCalculator(IUnitOfWork unitOfWork, IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName, byte[] fileData, CancellationToken ct = default)
    {
        _unitOfWork = unitOfWork;
        _bridgeServiceClient = bridgeServiceClient;
        _sessionId = sessionId;
        _instanceName = instanceName;

        // Must run before RegisterFunctions, which adds functions to this helper's workbook. If
        // the order were reversed, registration would hit a null helper.
        _spreadsheetHelper = new OfficeApiHelper(fileData);

        // Registering here means a new calculator is ready to evaluate formulas that use these
        // functions without any further call.
        RegisterFunctions(ct);
    }

    /// <summary>
    /// Builds fresh function instances, gives each one the token, and adds to the workbook only
    /// those whose name is not already registered. Because of that name check, a second call leaves
    /// the existing instances in place. A new token passed on a later call therefore reaches only
    /// functions whose names were missing, and the instances already in the workbook keep the token
    /// they were first given.
    /// </summary>
    public void RegisterFunctions(CancellationToken ct = default)
    {
        // Most functions share the same bridge client, session and instance name, so they all
        // query the same remote session. NorvinoOkuFunction is built from the unit of work instead.
        // The list is rebuilt with new instances on every call.
        var cancelables = new List<Cancelable>()
        {
            new BelgeSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new BsencekCirotutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new BsencekGentutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new BsencekNoFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new BsencekOdenmemisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new BsencekSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariAlactutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariBakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariBorctutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariTotalactutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariTotbakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariTotborctutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new CariYaslandirFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DetCariKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DetMuhKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DetStokKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizAlisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizEffalisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizEffsatisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizIsimFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizOrtalisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizOrteffalisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizOrteffsatisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizOrtsatisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovizSatisFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new DovstokTotmaliyetFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekMussipBakiyeMikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekMussipBakiyeTutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekMussipSipmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekMussipSiptutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekMussipTesmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekMussipTestutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekReceteGetirFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekSatsipBakiyeMikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekSatsipBakiyeTutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekSatsipSipmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekSatsipSiptutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekSatsipTesmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekSatsipTestutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokBakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokCikmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokCiktutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokGirmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokGirtutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokLokaldepobakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokLokaldepotopcikmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokLokaldepotopgirmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokTotcikmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokTotciktutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokTotgirmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokTotgirtutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokcariAlmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokcariAltutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokcariKarmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokcariSatmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekStokcariSattutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekYapilandirmaKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new EsnekYapilandirmaSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new KasaGelirFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new KasaGiderFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MaliyetKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MaliyetSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekCirotutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekGentutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekNoFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekPortfoytutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekTahsiltutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MsencekTemtutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAlactopFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAlactopDovizFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAlactopmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAylikalacakFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAylikalacakmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAylikbakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAylikbakiyemikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAylikborcFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhAylikborcmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhBakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhBakiyeDovizFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhBakiyemikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhBorctopFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhBorctopDovizFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhBorctopmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhGrupisimFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhGrupkoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKumulealacakFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKumulealacakmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKumulebakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKumulebakiyemikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKumuleborcFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhKumuleborcmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizanaylikalacakFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizanaylikalacakmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizanaylikbakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizanaylikbakiyemikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizanaylikborcFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizanaylikborcmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizankumulealacakFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizankumulealacakmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizankumulebakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizankumulebakiyemikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizankumuleborcFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhMizankumuleborcmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhRefisimFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhRefkodFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MuhSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MussipBakiyeMikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MussipBakiyeTutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MussipSipmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MussipSiptutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MussipTesmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new MussipTestutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new NetsissqlFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new NetsissqlstrFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new ProjeIsimFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new ProjeKodFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new ReceteGetirFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new SatsipBakiyeMikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new SatsipBakiyeTutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new SatsipSipmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new SatsipSiptutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new SatsipTesmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new SatsipTestutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokBakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokCikmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokCiktutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokGirmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokGirtutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokGrupkoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokKoduFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokLokaldepobakiyeFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokLokaldepotopcikmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokLokaldepotopgirmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokMaliyetFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokSahaFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokTotcikmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokTotciktutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokTotgirmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokTotgirtutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokTotmaliyetFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokcariAlmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokcariAltutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokcariKarmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokcariKartutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokcariSatmikFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new StokcariSattutFunction(_bridgeServiceClient,_sessionId,_instanceName),
            new TipegoreCariYaslandirFunction(_bridgeServiceClient,_sessionId,_instanceName),

            // Tiger Functions
            new NorvinoOkuFunction(_unitOfWork)
        };

        // Walks the list in declaration order. If two entries ever reported the same Name, only
        // the first would be added and the later ones would be dropped.
        foreach (var cancelable in cancelables)
        {
            // The token is set before the instance is offered to the workbook. An instance that
            // does get added therefore carries this token from its first evaluation onward.
            cancelable.cancellationToken = ct;
            // A direct cast, so any list entry that does not also implement ICustomFunction throws
            // InvalidCastException. That would stop registration, and the entries after it would
            // not be added.
            var function = (ICustomFunction)cancelable;
            // Checks by name rather than by instance, which makes repeated calls to
            // RegisterFunctions skip names that are already registered. The newly built duplicate
            // is simply discarded.
            if (!_spreadsheetHelper.Workbook.CustomFunctions.Contains(function.Name))
                _spreadsheetHelper.Workbook.CustomFunctions.Add(function);
        }
    }

    /// <summary>
    /// Forces a full recalculation and then delegates extraction to the helper. The template
    /// therefore reflects formula results as of this call, including values fetched remotely by the
    /// registered functions. Each call repeats the recalculation, so calling it twice evaluates the
    /// custom functions twice.
    /// </summary>
    public NavTable GetTableTemplate(string worksheetName, string reportName, bool includeRowData)
    {
        // Recalculates every formula in the workbook, not only cells marked dirty. This is the
        // point where the registered custom functions are evaluated, so values built from them are
        // current before the table is read. Without it, the template could contain whatever
        // results were last stored in the file.
        _spreadsheetHelper.Workbook.CalculateFull();
        // The worksheet name, report name and row-data flag pass straight through to the helper.
        // This class adds no validation of them.
        return _spreadsheetHelper.GetTableTemplate(worksheetName, reportName, includeRowData);
    }

    /// <summary>
    /// The public entry of the standard dispose pattern. It runs the managed cleanup path and then
    /// tells the runtime this object needs no finalization.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // There is no finalizer in this class. The call follows the standard pattern so that a
        // derived type that adds one is covered as well.
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Virtual so that derived calculators can release their own resources and call this base. On
    /// the false path nothing is released, because the only resource held here is a managed object.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The null-conditional lets this run even if the helper was never assigned. Only the
            // helper is disposed; the unit of work and bridge client stay with whoever supplied
            // them.
            _spreadsheetHelper?.Dispose();
        }
    }
}
