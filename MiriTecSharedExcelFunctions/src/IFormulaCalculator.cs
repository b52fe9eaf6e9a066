/*
 * Disposable calculator contract: registers functions, with optional cancellation, and builds a
 * NavTable template for a worksheet and report.
 */
using System;
using System.Threading;
using NavSmartLib.Shared.Models.NavTemplates;

namespace MiriTec.Shared.ExcelFunctions;

public interface IFormulaCalculator : IDisposable
{
    void RegisterFunctions(CancellationToken ct = default);

    NavTable GetTableTemplate(string worksheetName, string reportName, bool includeRowData);
}
