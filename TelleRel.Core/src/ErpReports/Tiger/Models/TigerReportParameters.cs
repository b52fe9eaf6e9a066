/*
 * Describes a report to queue or run in the ERP.
 */
using TelleRel.Core.ErpReports.Tiger.Enums;

namespace TelleRel.Core.ErpReports.Tiger.Models
{
    public class TigerReportParameters
    {
        public int FirmId { get; set; }
        public int TaskId { get; set; }
        public TigerReportFileType FileType { get; set; }
        public TigerReportGridType GridType { get; set; }
        public int CustomDesignRef { get; set; }
        public int FilterRef { get; set; }

        /// <summary>
        /// Enums print as numbers and FirmId is left out; TaskId 5, FileType 1, GridType 0,
        /// CustomDesignRef 12, FilterRef 0 gives 5/1/0/12/0/.
        /// </summary>
        public override string ToString() => $"{TaskId}/{(int)FileType}/{(int)GridType}/{CustomDesignRef}/{FilterRef}/";
    }
}
