/*
 * Maps the upper-case JSON field names of ERP report info onto readable properties through
 * Newtonsoft.Json attributes.
 */
namespace TelleRel.Core.ErpReports.Tiger.Models
{
    public class TigerReportAdditionalInfo
    {
        [Newtonsoft.Json.JsonProperty("LFIRMID")]
        public int FirmId { get; set; }

        /// <summary>
        /// The LREPORTID field binds to TaskId.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LREPORTID")]
        public int TaskId { get; set; }

        [Newtonsoft.Json.JsonProperty("LREPORTTYPE")]
        public int ReportType { get; set; }

        [Newtonsoft.Json.JsonProperty("LCUSTDSGID")]
        public int CustomDesignId { get; set; }

        [Newtonsoft.Json.JsonProperty("LFILTERID")]
        public int FilterId { get; set; }
    }
}
