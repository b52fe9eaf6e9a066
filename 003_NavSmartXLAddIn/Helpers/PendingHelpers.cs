// Helpers of the add-in's later issues, in the shape their callers use; the web publishing
// wizard, the admin guide and the statistics office's forms are completed by issue 14.
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace LogoTuikLib
{
    /// <summary>The statistics office's annual business statistics form.</summary>
    public static class LogoTuikHelper
    {
        /// <summary>The form template's file name in the TUIK folder beside the add-in.</summary>
        public const string tuikTemplateFileName = "TuikYillikIsIstatistikleri.xlsx";

        /// <summary>Sends the filled-in form of the workbook to the statistics office; issue 14.</summary>
        public static void sendData(Workbook workbook)
        {
            throw new NotImplementedException("Sending the statistics form comes with issue 14.");
        }
    }
}
