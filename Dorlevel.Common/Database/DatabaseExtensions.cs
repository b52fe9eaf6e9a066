namespace Dorlevel.Database
{
    public static class DatabaseExtensions
    {
        /// <summary>
        /// Mends Turkish letters read back as their Western (1252) code-page twins from text the
        /// ERP stored in the Turkish (1254) code page: Ý→İ, ý→ı, Þ→Ş, þ→ş, Ð→Ğ, ð→ğ. Null stays null.
        /// </summary>
        public static string ConvertToTurkish(this string pText)
        {
            if (pText == null) return null;
            return pText.Replace('Ý', 'İ').Replace('ý', 'ı').Replace('Þ', 'Ş').Replace('þ', 'ş').Replace('Ð', 'Ğ').Replace('ð', 'ğ');
        }
    }
}
