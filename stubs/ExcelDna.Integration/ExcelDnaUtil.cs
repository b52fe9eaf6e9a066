// Stand-in for ExcelDna's ExcelDnaUtil, XlCall and ExcelAsyncUtil: the Excel the add-in is loaded
// in, the path of its .xll and Excel's version; the two C API calls the add-in makes, the calling
// cell of a worksheet function and the name of a cell's sheet; and a macro queued to run after the
// calculation.
using System;
using System.Globalization;
using System.Threading;
using Microsoft.Office.Interop.Excel;

namespace ExcelDna.Integration
{
    public static class ExcelDnaUtil
    {
        /// <summary>Excel's Application object.</summary>
        public static object Application { get; internal set; }

        public static string XllPath { get; internal set; }

        /// <summary>Excel's major and minor version, e.g. 16.0.</summary>
        public static double ExcelVersion => double.Parse(((Application)Application).Version, CultureInfo.InvariantCulture);
    }

    public delegate void ExcelAction();

    public static class ExcelAsyncUtil
    {
        /// <summary>
        /// Runs the action as a macro once the running calculation is over: posted to the calling
        /// thread when that one has a message loop, else run at once.
        /// </summary>
        public static void QueueAsMacro(ExcelAction action)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null) context.Post(_ => action(), null);
            else action();
        }
    }

    public static class XlCall
    {
        // Numbers of the calls this stand-in answers.
        public const int xlfCaller = 1;
        public const int xlSheetNm = 2;

        /// <summary>
        /// xlfCaller: a reference to the cell whose worksheet function is running (null outside
        /// a calculation); xlSheetNm: "[Book]Sheet" of a reference.
        /// </summary>
        public static object Excel(int xlFunction, params object[] parameters)
        {
            switch (xlFunction)
            {
                case xlfCaller:
                    return ((Application)ExcelDnaUtil.Application).Caller is Range cell ? new ExcelReference(cell) : null;
                case xlSheetNm:
                    Worksheet sheet = ((ExcelReference)parameters[0]).Cell.Worksheet;
                    return $"[{sheet.Parent.Name}]{sheet.Name}";
                default:
                    throw new ArgumentOutOfRangeException(nameof(xlFunction), xlFunction, "Not a call this stand-in answers.");
            }
        }
    }

    /// <summary>A reference to cells of a sheet, as the C API hands it.</summary>
    public sealed class ExcelReference
    {
        internal ExcelReference(Range cell)
        {
            Cell = cell;
        }

        internal Range Cell { get; }
    }
}
