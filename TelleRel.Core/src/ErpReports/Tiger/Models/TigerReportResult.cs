/*
 * Carries the outcome of a report run with its file content, CSS content and file name.
 */
using TelleRel.Core.ErpReports.Tiger.Enums;

namespace TelleRel.Core.ErpReports.Tiger.Models
{
    public class TigerReportResult
    {
        public TigerReportResultType Result { get; set; }
        public string FileContent { get; set; }
        public string FileContentCss { get; set; }
        public string FileName { get; set; }
    }
}
