using System;
using Microsoft.Office.Interop.Excel;

namespace LogoTuikLib
{
    /// <summary>
    /// The statistics office's (TÜİK) annual business statistics form: its template in the TUIK
    /// folder beside the add-in, and sending a filled-in form. The office's template and its
    /// sending service are outside this repository.
    /// </summary>
    public static class LogoTuikHelper
    {
        /// <summary>The template's file name, after the form's title ("Yıllık İş İstatistikleri Sanayi ve Hizmet Araştırması Formu").</summary>
        public const string tuikTemplateFileName = "YillikIsIstatistikleriSanayiVeHizmetArastirmasiFormu.xlsx";

        /// <summary>Sending needs the statistics office's service, which is not part of the product.</summary>
        public static void sendData(Workbook workbook)
        {
            throw new NotSupportedException("TÜİK veri gönderme servisi bu kurulumda yok.");
        }
    }
}
