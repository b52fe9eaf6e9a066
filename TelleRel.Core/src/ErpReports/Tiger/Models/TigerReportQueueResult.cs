/*
 * Holds one entry of the ERP report queue list as parsed by the report client, and unpacks its
 * packed integer date and time into a DateTime.
 */
using TelleRel.Core.ErpReports.Tiger.Enums;
using System;

namespace TelleRel.Core.ErpReports.Tiger.Models
{
    public class TigerReportQueueResult
    {
        public string QueueId { get; set; }
        public int TaskId { get; set; }

        /// <summary>
        /// Only this property and FileType carry explicit JSON names; the rest bind by their own
        /// names.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CUSTDSGREF")]
        public int CustomDesignRef { get; set; }
        public int FilterRef { get; set; }
        public TigerReportStatusType Status { get; set; }
        public TigerReportGridType GridType { get; set; }
        public TigerReportResultType Result { get; set; }
        public int QueueTime { get; set; }
        public int QueueDate { get; set; }

        [Newtonsoft.Json.JsonProperty("DEVTYPE")]
        public TigerReportFileType FileType { get; set; }

        public DateTime QueueDateTime
        {
            get
            {
                var date = QueueDate;
                // QueueDate packs year × 65536 + month × 256 + day.
                var year = date / 0x10000;
                date %= 0x10000;
                var month = date / 0x100;
                date %= 0x100;
                var day = date;

                var time = QueueTime;
                // QueueTime packs one byte each for hours, minutes, seconds and milliseconds;
                // 0x0A1E0F05 gives 10:30:15 and 5 ms.
                var hours = time / 0x1000000;
                time %= 0x1000000;
                var minute = time / 0x10000;
                time %= 0x10000;
                var seconds = time / 0x100;
                time %= 0x100;
                var milisecond = time;

                // A zero or out-of-range field, such as month 0, makes the DateTime constructor
                // throw.
                return new DateTime(year, month, day, hours, minute, seconds, milisecond);
            }
        }
    }
}
