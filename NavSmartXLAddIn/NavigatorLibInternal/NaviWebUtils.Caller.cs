using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace NavigatorLibInternal
{
    public partial class NaviWebUtils
    {
        /// <summary>
        /// The sheet of the cell whose worksheet function is running, found through Excel's caller
        /// reference and its "[Book]Sheet" name; null outside a worksheet function.
        /// </summary>
        private static Excel._Worksheet getCallerSheet()
        {
            if (!(XlCall.Excel(XlCall.xlfCaller) is ExcelReference caller))
            {
                return null;
            }

            string sheetName = (string)XlCall.Excel(XlCall.xlSheetNm, caller);
            int bookEnd = sheetName.IndexOf(']');
            Excel.Application app = (Excel.Application)ExcelDnaUtil.Application;
            return app.Workbooks[sheetName.Substring(1, bookEnd - 1)].Worksheets[sheetName.Substring(bookEnd + 1)];
        }
    }
}
