/*
 * Shows a folder picker and returns the chosen path, or an empty string when cancelled or blank.
 */
using System.Windows.Forms;

namespace NavSmartXLAddIn.TermTransition
{
    public class TermTransitionHelper
    {
        private ExcelHelper excelHelper;

        public TermTransitionHelper()
        {
            excelHelper = new ExcelHelper();
        }

        public string GetSelectedFolderPath()
        {
            string path = string.Empty;

            // The using block disposes the dialog once the path is read.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    path = fbd.SelectedPath;
                }
            }

            return path;
        }

    }
}
