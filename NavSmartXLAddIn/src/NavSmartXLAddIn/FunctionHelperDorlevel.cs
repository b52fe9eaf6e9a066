/*
 * Exposes a large set of Excel worksheet functions, registered through Excel-DNA under one shared
 * category. Each forwards its cell arguments to NaviWebUtils.ExecuteFunction by a remote routine
 * name and returns the result straight to the cell. Most wrappers differ only in the routine name,
 * the argument order, and literal selector values placed among the caller's arguments, so sibling
 * functions share one remote routine. The *_SAHA lookups choose a numeric or a text routine from a
 * fixed list of field numbers. DORLEVEL_DATA fetches a 2-D table and queues the DORLEVEL_DATACMD
 * command to write it into a worksheet range, because a worksheet function cannot write to other
 * cells itself.
 */
using ExcelDna.Integration;
using LogoTuikLib;
using Microsoft.Office.Interop.Excel;
using NavigatorLibInternal;
using NavSmartLib;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using static NavigatorLibInternal.NaviWebUtils;

namespace NavSmartXLAddIn
{
    /// <summary>
    /// Static holder only. Excel-DNA finds the public static methods through their ExcelFunction
    /// and ExcelCommand attributes and, with no Name given, registers each under its method name.
    /// Renaming a method therefore changes the name users type in their formulas. For
    /// DORLEVEL_DATACMD it also changes the name that DORLEVEL_DATA runs.
    /// </summary>
    public class FunctionHelperDorlevel
    {
        /// <summary>
        /// Category under which every function here is grouped in Excel's function wizard. Changing
        /// this one value moves all of them together.
        /// </summary>
        private const string _DorlevelFuncCat = "Dorlevel";

        public static readonly Object lockObj = new Object();

        /// <summary>
        /// Registered as a macro command rather than a worksheet function, so it runs in a context
        /// that may change cells. DORLEVEL_DATA reaches it by name through Application.Run, so the
        /// method name and that string must stay identical. It copies resArr into the sheet cell by
        /// cell, with element [0,0] landing on the first cell of bashucre and later elements
        /// spreading right and down from there.
        /// </summary>
        [ExcelCommand]
        public static void DORLEVEL_DATACMD(string yazworksheet, string bashucre, string kayitsayisi, object[,] resArr)
        {
            // A null or zero-sized array returns at once, before the Excel application is touched.
            // Screen updating is never switched off on that path, so there is nothing to restore.
            if (resArr != null)
            {
                int rowsize = resArr.GetLength(0);
                int colsize = resArr.GetLength(1);
                if (rowsize > 0 && colsize > 0)
                {

                    // Excel-DNA exposes the running Excel instance as an untyped object. The cast
                    // gives typed access to the workbook, sheet and range members used below.
                    Microsoft.Office.Interop.Excel.Application xlapp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

                    var tempworkbook = xlapp.ActiveWorkbook;

                    Worksheet tempWorkSheetFound = null;

                    // A blank or whitespace sheet name means the sheet active at the moment this
                    // command runs, which need not be the sheet holding the calling formula. Any
                    // other name is looked up among the active workbook's worksheets.
                    if (string.IsNullOrWhiteSpace(yazworksheet))
                        tempWorkSheetFound = xlapp.ActiveWorkbook.ActiveSheet;
                    else
                        tempWorkSheetFound = xlapp.ActiveWorkbook.Worksheets[yazworksheet];


                    // Repainting is suspended so that a large array does not redraw the screen
                    // once per written cell. It is switched back on after the try block, including
                    // when an exception inside that block has been caught.
                    xlapp.ScreenUpdating = false;

                    try
                    {

                        // bashucre is read as an A1-style address such as "B3". An address Excel
                        // cannot parse throws here, and the outer catch then skips the whole
                        // write.
                        var tempRangeAt = tempWorkSheetFound.Range[bashucre];
                        if (tempRangeAt != null && tempRangeAt.Cells.Count > 0)
                        {
                            // Only the first cell of the range fixes the anchor. The array size,
                            // not the range size, decides how far the write extends, so "C5:D5"
                            // with a 3x4 array still fills C5:F7.
                            var startcol = tempRangeAt.Cells[1].Column;
                            var startrow = tempRangeAt.Cells[1].Row;

                            // Worked example: with the anchor at B3 (row 3, column 2), resArr[1,2]
                            // goes to Cells[1 + 3, 2 + 2], which is D4. A 2x3 array therefore
                            // fills B3:D4. The array is indexed from 0 here while Cells is indexed
                            // from 1, which is why the anchor row and column are added directly.
                            for (int satir = 0; satir < rowsize; satir++)
                            {
                                for (int kolon = 0; kolon < colsize; kolon++)
                                {
                                    // Each cell is written inside its own try, so one rejected
                                    // value does not stop the remaining cells from being filled.
                                    // Nothing records which cells were skipped.
                                    try
                                    {
                                        // Cells are written one at a time through COM, so the time
                                        // taken grows with rows times columns.
                                        tempWorkSheetFound.Cells[satir + startrow, kolon + startcol].Value = resArr[satir, kolon];
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch { }

                    // Restores repainting. This runs only on the path where the array was
                    // non-empty, matching the guard that turned repainting off.
                    xlapp.ScreenUpdating = true;

                }
            }
        }

        /// <summary>
        /// Worksheet function that always shows 0 in its own cell. As a side effect, it sends the
        /// SQL text and company to the remote routine and schedules the returned table to be
        /// written starting at bashucre. Because it is non-volatile, Excel recalculates it, and so
        /// re-fetches and rewrites, only when one of its arguments or their precedents change.
        /// </summary>
        [ExcelFunction(Category = _DorlevelFuncCat, IsVolatile = false, Description = "Dorlevel programındaki herhangi bir tabloda bulunan bilgilerin, yazılacak sql cümlesi ile ilgili hücreye döndürülmesi için kullanılacak fonksiyondur.")]
        public static int DORLEVEL_DATA(string yazworksheet, string bashucre, string kayitsayisi, string sqlkomutu, string sirket)
        {
            // A missing start cell, SQL text or company skips the remote call entirely and writes
            // nothing. yazworksheet and kayitsayisi may be blank.
            if (string.IsNullOrWhiteSpace(bashucre) || string.IsNullOrWhiteSpace(sqlkomutu) || string.IsNullOrWhiteSpace(sirket))
                return 0;

            // The application object is captured here, while the function runs, so that the queued
            // lambda can use it later.
            Microsoft.Office.Interop.Excel.Application xlApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

            // kayitsayisi is sent to the remote routine beside the SQL text and company. Only an
            // object[,] result leads to any write below.
            var tempData = NaviWebUtils.ExecuteFunction("NDorlevelGetData", kayitsayisi, sqlkomutu, sirket);
            // Any other result type, including null or a single scalar, is dropped, and the cell
            // still shows 0.
            if (tempData != null && tempData is object[,])
            {
                // A table with zero rows or zero columns schedules nothing, so earlier output in
                // the sheet is left as it was.
                if (((object[,])tempData).GetLength(0) > 0 && ((object[,])tempData).GetLength(1) > 0)
                {
                    var yazdirilacakDeger = (object[,])tempData;
                    // QueueAsMacro defers the lambda until Excel can run macros, after the current
                    // calculation. Application.Run then invokes DORLEVEL_DATACMD by its registered
                    // name, passing the sheet name, anchor, kayitsayisi and the table. Going
                    // through the command is how the table reaches cells other than the one
                    // holding this formula.
                    ExcelAsyncUtil.QueueAsMacro(() => xlApp.Run("DORLEVEL_DATACMD", yazworksheet, bashucre, kayitsayisi, yazdirilacakDeger));
                }
            }

            // The return value carries no data from the query. The table reaches the sheet only
            // through the queued command.
            return 0;
        }

        /// <summary>
        /// Runs sql as a scalar query on AppGlobal's base connection instead of the remote routine
        /// used everywhere else in this class. It returns the single value as a double.
        /// </summary>
        [ExcelFunction(Description = "NORVINO_OKU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static double NORVINO_OKU([ExcelArgument(Description = "")] int typ, string sql)
        {
            // errStr is passed by reference and is not read after the call, so this function
            // reports no message text back to the cell.
            string errStr = "";
            object result = AppGlobal.GetExecuteScalarResultFromBaseConnection(sql, null, ref errStr);
            if (result != null)
            {
                return Convert.ToDouble(result);
            }
            // A null result gives 0 rather than an empty cell or an error value.
            return 0;
        }

        /// <summary>
        /// KASA_GELIR and KASA_GIDER take the same six arguments in the same order. They differ
        /// only in the remote routine name, Nkasagelir versus Nkasagider, so a parameter added to
        /// one usually belongs in the other too.
        /// </summary>
        [ExcelFunction(Description = "KASA_GELIR", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object KASA_GELIR(string kasakod, string tarihbas, string tarihson, string dovizli, string projekodu, string sirket)
        {

            // The arguments go through in signature order with no checks. The date bounds are
            // plain strings, so their format is whatever the remote routine accepts.
            return NaviWebUtils.ExecuteFunction("Nkasagelir", kasakod, tarihbas, tarihson, dovizli, projekodu, sirket);

        }

        /// <summary>
        /// Mirror of KASA_GELIR that calls Nkasagider, with the identical argument list.
        /// </summary>
        [ExcelFunction(Description = "KASA_GIDER", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object KASA_GIDER(string kasakod, string tarihbas, string tarihson, string dovizli, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nkasagider", kasakod, tarihbas, tarihson, dovizli, projekodu, sirket);

        }


        /// <summary>
        /// The order wrappers from here on come in groups of four. The MUSSIP and SATSIP forms call
        /// the same remote routine and differ only in the leading literal: "6" for MUSSIP, "7" for
        /// SATSIP. The ESNEK forms call an Nesnek-prefixed routine and add yapkodbas and yapkodson
        /// right after stkodson.
        /// </summary>
        [ExcelFunction(Description = "MUSSIP_SIPMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUSSIP_SIPMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            // The quantity forms take no net_brut or dovtur. The literal 0 sits right after sube,
            // in the slot where the amount forms pass the caller's dovtur.
            return NaviWebUtils.ExecuteFunction("Nsipmik", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// Same call as MUSSIP_SIPMIK, with yapkodbas and yapkodson inserted after stkodson and the
        /// call sent to Nesneksipmik instead of Nsipmik.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_MUSSIP_SIPMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_MUSSIP_SIPMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            // The leading "6" and the 0 after sube match MUSSIP_SIPMIK, so the two stay aligned
            // apart from the added range.
            return NaviWebUtils.ExecuteFunction("Nesneksipmik", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// Repeats MUSSIP_SIPMIK argument for argument. Only the leading literal changes, to "7".
        /// </summary>
        [ExcelFunction(Description = "SATSIP_SIPMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object SATSIP_SIPMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            // Same Nsipmik routine as MUSSIP_SIPMIK. Keep the two argument lists identical when
            // either changes.
            return NaviWebUtils.ExecuteFunction("Nsipmik", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK counterpart of SATSIP_SIPMIK: the "7" literal with the yapkod range after
        /// stkodson.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_SATSIP_SIPMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_SATSIP_SIPMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksipmik", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// The amount forms add net_brut before sube and pass the caller's dovtur where the
        /// quantity forms pass 0. Each call to Nsiptut therefore carries one more argument than the
        /// matching call to Nsipmik.
        /// </summary>
        [ExcelFunction(Description = "MUSSIP_SIPTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUSSIP_SIPTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            // dovtur is declared short, so Excel-DNA converts the cell value to a short before
            // this body runs. It reaches the remote routine unchanged.
            return NaviWebUtils.ExecuteFunction("Nsiptut", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK amount form: the same net_brut, sube, dovtur tail as MUSSIP_SIPTUT, with yapkodbas
        /// and yapkodson after stkodson, sent to Nesneksiptut.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_MUSSIP_SIPTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_MUSSIP_SIPTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksiptut", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Same as MUSSIP_SIPTUT apart from the leading "7".
        /// </summary>
        [ExcelFunction(Description = "SATSIP_SIPTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object SATSIP_SIPTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsiptut", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK counterpart of SATSIP_SIPTUT, sharing Nesneksiptut with ESNEK_MUSSIP_SIPTUT.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_SATSIP_SIPTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_SATSIP_SIPTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksiptut", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// The TESMIK forms follow the SIPMIK layout exactly, including the literal 0 after sube.
        /// They call Nsiptesmik, or Nesneksiptesmik for the ESNEK forms.
        /// </summary>
        [ExcelFunction(Description = "MUSSIP_TESMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUSSIP_TESMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            // Leading "6", as in every MUSSIP wrapper.
            return NaviWebUtils.ExecuteFunction("Nsiptesmik", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// Adds the yapkod range after stkodson and calls Nesneksiptesmik with the "6" literal.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_MUSSIP_TESMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_MUSSIP_TESMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksiptesmik", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// Same as MUSSIP_TESMIK with "7" in front.
        /// </summary>
        [ExcelFunction(Description = "SATSIP_TESMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object SATSIP_TESMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsiptesmik", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK form with "7", calling Nesneksiptesmik.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_SATSIP_TESMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_SATSIP_TESMIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksiptesmik", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }


        /// <summary>
        /// The TESTUT forms follow the SIPTUT layout: net_brut, then sube, then the caller's
        /// dovtur. They call Nsiptestut, or Nesneksiptestut for the ESNEK forms.
        /// </summary>
        [ExcelFunction(Description = "MUSSIP_TESTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUSSIP_TESTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsiptestut", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// yapkodbas and yapkodson follow stkodson. Otherwise the list matches MUSSIP_TESTUT.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_MUSSIP_TESTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_MUSSIP_TESTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksiptestut", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Same as MUSSIP_TESTUT with "7" in front.
        /// </summary>
        [ExcelFunction(Description = "SATSIP_TESTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object SATSIP_TESTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsiptestut", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK form with "7", calling Nesneksiptestut.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_SATSIP_TESTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_SATSIP_TESTUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksiptestut", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }


        /// <summary>
        /// The BAKIYE_MIK forms reuse the quantity layout, with 0 after sube. They call Nsipbakmik,
        /// or Nesneksipbakmik for the ESNEK forms.
        /// </summary>
        [ExcelFunction(Description = "MUSSIP_BAKIYE_MIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUSSIP_BAKIYE_MIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsipbakmik", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// Adds the yapkod range after stkodson and calls Nesneksipbakmik with "6".
        /// </summary>
        [ExcelFunction(Description = "ESNEK_MUSSIP_BAKIYE_MIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_MUSSIP_BAKIYE_MIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksipbakmik", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// Same as MUSSIP_BAKIYE_MIK with "7" in front.
        /// </summary>
        [ExcelFunction(Description = "SATSIP_BAKIYE_MIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object SATSIP_BAKIYE_MIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsipbakmik", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK form with "7".
        /// </summary>
        [ExcelFunction(Description = "ESNEK_SATSIP_BAKIYE_MIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_SATSIP_BAKIYE_MIK(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string sube, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksipbakmik", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, sube, 0, projekodu, sirket);
        }


        /// <summary>
        /// The BAKIYE_TUT forms reuse the amount layout, with net_brut, sube and dovtur. They call
        /// Nsipbaktut, or Nesneksipbaktut for the ESNEK forms.
        /// </summary>
        [ExcelFunction(Description = "MUSSIP_BAKIYE_TUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUSSIP_BAKIYE_TUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsipbaktut", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Adds the yapkod range after stkodson and calls Nesneksipbaktut with "6".
        /// </summary>
        [ExcelFunction(Description = "ESNEK_MUSSIP_BAKIYE_TUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_MUSSIP_BAKIYE_TUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksipbaktut", "6", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Same as MUSSIP_BAKIYE_TUT with "7" in front.
        /// </summary>
        [ExcelFunction(Description = "SATSIP_BAKIYE_TUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object SATSIP_BAKIYE_TUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsipbaktut", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK form with "7".
        /// </summary>
        [ExcelFunction(Description = "ESNEK_SATSIP_BAKIYE_TUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_SATSIP_BAKIYE_TUT(string tarihbas, string tarihson, string crkodbas, string crkodson, string vadebas, string vadeson, string testarbas, string testarson, string crgrkod, string crkod1, string crkod2, string crtip, string stkodbas, string stkodson, string yapkodbas, string yapkodson, string stgrkod, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string net_brut, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksipbaktut", "7", tarihbas, tarihson, crkodbas, crkodson, vadebas, vadeson, testarbas, testarson, crgrkod, crkod1, crkod2, crtip, stkodbas, stkodson, yapkodbas, yapkodson, stgrkod, stkod1, stkod2, stkod3, stkod4, stkod5, net_brut, sube, dovtur, projekodu, sirket);
        }


        /// <summary>
        /// The twelve MUH_MIZAN wrappers all call Nmizan and differ only in the trailing integer.
        /// Those integers do not follow declaration order: this form passes 1, the BORCMIK form 4
        /// and the ALACAKMIK form 3. When adding or editing one, copy the value from the matching
        /// wrapper rather than counting.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANAYLIKBORC", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANAYLIKBORC(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            // aykodu moves from second-to-last in the signature to right after agm in the call,
            // and sirket comes just before the trailing integer. The call is positional, so this
            // order must be kept.
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 1);

        }


        /// <summary>
        /// Passes 2. Everything else matches MUH_MIZANAYLIKBORC.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANAYLIKALACAK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANAYLIKALACAK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 2);

        }

        /// <summary>
        /// Passes 4, not 3. The ALACAKMIK form below takes 3.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANAYLIKBORCMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANAYLIKBORCMIK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 4);

        }

        /// <summary>
        /// Passes 3, one less than the BORCMIK form above it.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANAYLIKALACAKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANAYLIKALACAKMIK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 3);

        }

        /// <summary>
        /// The KUMULE forms continue with 6 here and 5 for the ALACAK form, again reversed relative
        /// to declaration order.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANKUMULEBORC", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANKUMULEBORC(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 6);

        }

        /// <summary>
        /// Passes 5.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANKUMULEALACAK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANKUMULEALACAK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 5);

        }

        /// <summary>
        /// The AYLIK balance form passes 9, and its quantity form passes 11.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANAYLIKBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANAYLIKBAKIYE(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 9);

        }

        /// <summary>
        /// Passes 11, not 10. The value 10 belongs to MUH_MIZANKUMULEBAKIYE.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANAYLIKBAKIYEMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANAYLIKBAKIYEMIK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 11);

        }


        /// <summary>
        /// Passes 8, paired with 7 for the KUMULEALACAKMIK form.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANKUMULEBORCMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANKUMULEBORCMIK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 8);

        }

        /// <summary>
        /// Passes 7.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANKUMULEALACAKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANKUMULEALACAKMIK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 7);

        }

        /// <summary>
        /// Passes 10.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANKUMULEBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANKUMULEBAKIYE(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 10);

        }

        /// <summary>
        /// Passes 12, the highest value used with Nmizan.
        /// </summary>
        [ExcelFunction(Description = "MUH_MIZANKUMULEBAKIYEMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_MIZANKUMULEBAKIYEMIK(string heskodbas, string heskodson, string agm, string digerisimbas, string digerisimson, string olcubirimbas, string olcubirimson, short aykodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmizan", heskodbas, heskodson, agm, aykodu, digerisimbas, digerisimson, olcubirimbas, olcubirimson, sirket, 12);

        }

        /// <summary>
        /// Three strings passed in signature order to Nmaliyetkodugetir. Tarih stays a string and
        /// is not parsed here.
        /// </summary>
        [ExcelFunction(Description = "MALIYET_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MALIYET_KODU(string maliyetkod, string Tarih, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmaliyetkodugetir", maliyetkod, Tarih, sirket);
        }

        /// <summary>
        /// MUH_REFKOD and MUH_REFISIM share Nrefkod. The leading 1 or 2 is the only difference
        /// between their calls.
        /// </summary>
        [ExcelFunction(Description = "MUH_REFKOD", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_REFKOD(string muhrefkod, string sirket)
        {
            // The integer literal goes before muhrefkod and sirket.
            return NaviWebUtils.ExecuteFunction("Nrefkod", 1, muhrefkod, sirket);
        }

        [ExcelFunction(Description = "MUH_REFISIM", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_REFISIM(string muhrefkod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nrefkod", 2, muhrefkod, sirket);
        }

        /// <summary>
        /// PROJE_KOD and PROJE_ISIM share Nprojekod, with a leading 1 here and 2 in PROJE_ISIM.
        /// </summary>
        [ExcelFunction(Description = "PROJE_KOD", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object PROJE_KOD(string projekodu, string projeturu, string sirket)
        {
            // projeturu is upper-cased with ToUpper, which follows the current culture's casing
            // rules, before it is sent.
            return NaviWebUtils.ExecuteFunction("Nprojekod", 1, projekodu, projeturu.ToUpper(), sirket);
        }

        [ExcelFunction(Description = "PROJE_ISIM", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object PROJE_ISIM(string projekodu, string sirket)
        {
            // PROJE_ISIM takes no project type. An empty string fills that slot so that the
            // argument positions match PROJE_KOD.
            return NaviWebUtils.ExecuteFunction("Nprojekod", 2, projekodu, "", sirket);
        }

        /// <summary>
        /// sc => s : Senet, c : Cek
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_NO", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_NO(int sencek_no, string vadebas, string vadeson, string yeri, string durumu, string sc, string sirket)
        {
            // "K" in either case is sent as "P". Every other durumu value passes unchanged, so "k"
            // arrives as "P" while "p" stays "p". MSENCEK_GENTUT, BSENCEK_NO and BSENCEK_GENTUT
            // apply the same rewrite.
            if (durumu.Equals("K") || durumu.Equals("k"))
                durumu = "P";

            // sencek_no is an int here, while MSENCEK_SAHA takes the number as a string.
            // Nmsclistno receives it as an int.
            return NaviWebUtils.ExecuteFunction("Nmsclistno", sencek_no, vadebas, vadeson, yeri, durumu, sc, sirket);
        }

        /// <summary>
        /// Six arguments in signature order to Nmscportfoytut. dovtur is a short converted by
        /// Excel-DNA before the call.
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_PORTFOYTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_PORTFOYTUT(string vadebas, string vadeson, string sc, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmscportfoytut", vadebas, vadeson, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// The TAHSILTUT, TEMTUT and CIROTUT wrappers share one layout: vadebas, vadeson, one code,
        /// sc, dovtur, projekodu, sirket. They differ in the routine name and in which code fills
        /// the third slot.
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_TAHSILTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_TAHSILTUT(string vadebas, string vadeson, string tahsilkod, string sc, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmsctahsiltut", vadebas, vadeson, tahsilkod, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Same layout as MSENCEK_TAHSILTUT with teminatkod in the third slot, sent to Nmsctemtut.
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_TEMTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_TEMTUT(string vadebas, string vadeson, string teminatkod, string sc, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmsctemtut", vadebas, vadeson, teminatkod, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Same layout with verilenkod in the third slot, sent to Nmsccirotut.
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_CIROTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_CIROTUT(string vadebas, string vadeson, string verilenkod, string sc, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmsccirotut", vadebas, vadeson, verilenkod, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// The widest MSENCEK summary. It carries both verenkod and verilenkod plus yeri and
        /// durumu, in signature order, to Nmscgentut.
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_GENTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_GENTUT(string vadebas, string vadeson, string verenkod, string verilenkod, string yeri, string durumu, string sc, short dovtur, string projekodu, string sirket)
        {
            // The same "K"/"k" to "P" rewrite as in MSENCEK_NO, applied before the call.
            if (durumu.Equals("K") || durumu.Equals("k"))
                durumu = "P";
            return NaviWebUtils.ExecuteFunction("Nmscgentut", vadebas, vadeson, verenkod, verilenkod, yeri, durumu, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Belge Senet, Çek
        /// </summary>
        [ExcelFunction(Description = "BSENCEK_NO", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object BSENCEK_NO(int sencek_no, string vadebas, string vadeson, string durumu, string sc, string sirket)
        {
            // Unlike MSENCEK_NO there is no yeri parameter, so Nbsclistno receives one argument
            // fewer. durumu is rewritten the same way.
            if (durumu.Equals("K") || durumu.Equals("k"))
                durumu = "P";
            return NaviWebUtils.ExecuteFunction("Nbsclistno", sencek_no, vadebas, vadeson, durumu, sc, sirket);
        }

        /// <summary>
        /// Six arguments in signature order to Nbscodenmemis, matching the MSENCEK_PORTFOYTUT
        /// layout.
        /// </summary>
        [ExcelFunction(Description = "BSENCEK_ODENMEMIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object BSENCEK_ODENMEMIS(string vadebas, string vadeson, string sc, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nbscodenmemis", vadebas, vadeson, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Same layout as MSENCEK_CIROTUT, sent to Nbsccirotut.
        /// </summary>
        [ExcelFunction(Description = "BSENCEK_CIROTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object BSENCEK_CIROTUT(string vadebas, string vadeson, string verilenkod, string sc, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nbsccirotut", vadebas, vadeson, verilenkod, sc, dovtur, projekodu, sirket);
        }


        /// <summary>
        /// Takes banka where MSENCEK_GENTUT takes verenkod and yeri. durumu is rewritten from
        /// "K"/"k" to "P" before the call.
        /// </summary>
        [ExcelFunction(Description = "BSENCEK_GENTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object BSENCEK_GENTUT(string vadebas, string vadeson, string verilenkod, string banka, string durumu, string sc, short dovtur, string projekodu, string sirket)
        {
            if (durumu.Equals("K") || durumu.Equals("k"))
                durumu = "P";
            return NaviWebUtils.ExecuteFunction("Nbscgentut", vadebas, vadeson, verilenkod, banka, durumu, sc, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// CARI_YASLANDIR and TIPEGORE_CARI_YASLANDIR take the same two arguments. Only the routine
        /// name differs, Ncariyasgun versus Ncariyasguntip.
        /// </summary>
        [ExcelFunction(Description = "CARI_YASLANDIR", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_YASLANDIR(string carikod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncariyasgun", carikod, sirket);
        }

        [ExcelFunction(Description = "TIPEGORE_CARI_YASLANDIR", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object TIPEGORE_CARI_YASLANDIR(string carikod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncariyasguntip", carikod, sirket);
        }

        /// <summary>
        /// maltur is a short passed between Tarih and sirket to Nstmaliyet.
        /// </summary>
        [ExcelFunction(Description = "STOK_MALIYET", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_MALIYET(string stkod, string Tarih, short maltur, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstmaliyet", stkod, Tarih, maltur, sirket);
        }

        /// <summary>
        /// STOK_TOTMALIYET and DOVSTOK_TOTMALIYET share Nsttotmaliyet. The stock range, group code
        /// and five kod filters come before Tarih.
        /// </summary>
        [ExcelFunction(Description = "STOK_TOTMALIYET", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_TOTMALIYET(string stkodbas, string stkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string Tarih, short maltur, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsttotmaliyet", stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, Tarih, maltur, sirket);

        }

        [ExcelFunction(Description = "DOVSTOK_TOTMALIYET", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVSTOK_TOTMALIYET(string stkodbas, string stkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string Tarih, string sirket)
        {
            // DOVSTOK_TOTMALIYET takes no maltur from the caller. It sends 99 in that same slot.
            return NaviWebUtils.ExecuteFunction("Nsttotmaliyet", stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, Tarih, 99, sirket);
        }

        /// <summary>
        /// STOKCARI_KARTUT and STOKCARI_KARMIK share Nstokcarikarlilik. The trailing 2 here and 1
        /// in KARMIK pick the form, and KARMIK sends an empty string where this one passes
        /// fiattipi.
        /// </summary>
        [ExcelFunction(Description = "STOKCARI_KARTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOKCARI_KARTUT(string stkodbas, string stkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string satistipbas, string satistipson, string alistipbas, string alistipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string fiattipi, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstokcarikarlilik", stkodbas, stkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, satistipbas, satistipson, alistipbas, alistipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, fiattipi, projekodu, sirket, 2);
        }

        [ExcelFunction(Description = "STOKCARI_KARMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOKCARI_KARMIK(string stkodbas, string stkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string satistipbas, string satistipson, string alistipbas, string alistipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string projekodu, string sirket)
        {
            // The empty string holds fiattipi's position, so projekodu, sirket and the trailing 1
            // stay aligned with the KARTUT call.
            return NaviWebUtils.ExecuteFunction("Nstokcarikarlilik", stkodbas, stkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, satistipbas, satistipson, alistipbas, alistipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, "", projekodu, sirket, 1);
        }

        /// <summary>
        /// ESNEK form of STOKCARI_KARMIK. yapkodbas and yapkodson follow stkodson and precede the
        /// date range, and the call goes to Nesnekstokcarikarlilik with the same "" and trailing 1.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOKCARI_KARMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOKCARI_KARMIK(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string satistipbas, string satistipson, string alistipbas, string alistipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstokcarikarlilik", stkodbas, stkodson, yapkodbas, yapkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, satistipbas, satistipson, alistipbas, alistipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, "", projekodu, sirket, 1);
        }

        /// <summary>
        /// The purchase quantity form. Nstcalmik gets an empty string in the slot where
        /// STOKCARI_ALTUT passes fiattipi.
        /// </summary>
        [ExcelFunction(Description = "STOKCARI_ALMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOKCARI_ALMIK(string stkodbas, string stkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstcalmik", stkodbas, stkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, "", projekodu, sirket);
        }

        /// <summary>
        /// Adds the yapkod range after stkodson and calls Nesnekstcalmik, keeping the empty
        /// fiattipi slot.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOKCARI_ALMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOKCARI_ALMIK(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstcalmik", stkodbas, stkodson, yapkodbas, yapkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, "", projekodu, sirket);
        }

        /// <summary>
        /// Amount form. The caller's fiattipi goes between dovtur and projekodu.
        /// </summary>
        [ExcelFunction(Description = "STOKCARI_ALTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOKCARI_ALTUT(string stkodbas, string stkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string fiattipi, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstcaltut", stkodbas, stkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, fiattipi, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK amount form, calling Nesnekstcaltut with the yapkod range after stkodson.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOKCARI_ALTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOKCARI_ALTUT(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string fiattipi, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstcaltut", stkodbas, stkodson, yapkodbas, yapkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, fiattipi, projekodu, sirket);
        }

        /// <summary>
        /// The sales quantity form mirrors STOKCARI_ALMIK: the same parameters and an empty
        /// fiattipi slot, sent to Nstcsatmik.
        /// </summary>
        [ExcelFunction(Description = "STOKCARI_SATMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOKCARI_SATMIK(string stkodbas, string stkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstcsatmik", stkodbas, stkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, "", projekodu, sirket);
        }


        /// <summary>
        /// Adds the yapkod range after stkodson and calls Nesnekstcsatmik.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOKCARI_SATMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOKCARI_SATMIK(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstcsatmik", stkodbas, stkodson, yapkodbas, yapkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, "", projekodu, sirket);
        }
        /// <summary>
        /// The sales amount form mirrors STOKCARI_ALTUT, passing fiattipi to Nstcsattut.
        /// </summary>
        [ExcelFunction(Description = "STOKCARI_SATTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOKCARI_SATTUT(string stkodbas, string stkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string fiattipi, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstcsattut", stkodbas, stkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, fiattipi, projekodu, sirket);
        }

        /// <summary>
        /// ESNEK amount form, calling Nesnekstcsattut.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOKCARI_SATTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOKCARI_SATTUT(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string tarihbas, string tarihson, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stgrupkodu, string tipbas, string tipson, string carikodbas, string carikodson, string carikod1, string carikod2, string carigrupkodu, string sube, short dovtur, string fiattipi, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstcsattut", stkodbas, stkodson, yapkodbas, yapkodson, tarihbas, tarihson, stkod1, stkod2, stkod3, stkod4, stkod5, stgrupkodu, tipbas, tipson, carikodbas, carikodson, carikod1, carikod2, carigrupkodu, sube, dovtur, fiattipi, projekodu, sirket);
        }

        /// <summary>
        /// MUH_BORCTOP, MUH_ALACTOP and MUH_BAKIYE share Nmuhtop with a leading 1, 2 or 3. The MIK
        /// forms below use the same three leading values on Nmuhtopmik, so each amount form and its
        /// quantity form carry the same selector.
        /// </summary>
        [ExcelFunction(Description = "MUH_BORCTOP", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_BORCTOP(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, string projekodu, string sirket)
        {
            // The leading integer comes before heskodbas. The remaining nine arguments follow
            // signature order.
            return NaviWebUtils.ExecuteFunction("Nmuhtop", 1, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, projekodu, sirket);
        }

        [ExcelFunction(Description = "MUH_ALACTOP", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_ALACTOP(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, string projekodu, string sirket)
        {
            // Leading 2. Otherwise identical to MUH_BORCTOP.
            return NaviWebUtils.ExecuteFunction("Nmuhtop", 2, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, projekodu, sirket);
        }

        [ExcelFunction(Description = "MUH_BAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_BAKIYE(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, string projekodu, string sirket)
        {
            // Leading 3. Otherwise identical to MUH_BORCTOP.
            return NaviWebUtils.ExecuteFunction("Nmuhtop", 3, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, projekodu, sirket);
        }

        /// <summary>
        /// Quantity counterpart of MUH_BORCTOP, with the same leading 1 sent to Nmuhtopmik.
        /// </summary>
        [ExcelFunction(Description = "MUH_BORCTOPMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_BORCTOPMIK(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmuhtopmik", 1, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, projekodu, sirket);
        }

        /// <summary>
        /// Leading 2 on Nmuhtopmik.
        /// </summary>
        [ExcelFunction(Description = "MUH_ALACTOPMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_ALACTOPMIK(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmuhtopmik", 2, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, projekodu, sirket);
        }

        /// <summary>
        /// Leading 3 on Nmuhtopmik.
        /// </summary>
        [ExcelFunction(Description = "MUH_BAKIYEMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_BAKIYEMIK(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmuhtopmik", 3, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, projekodu, sirket);
        }

        /// <summary>
        /// CevrimYapilsin =>E: Çeviri Yapsın, H: Çeviri Yapılmasın
        /// </summary>
        [ExcelFunction(Description = "MUH_BORCTOP_DOVIZ", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_BORCTOP_DOVIZ(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, short dovtur, string projekodu, string CevrimYapilsin, string sirket)
        {
            // Nmuhtopdoviz takes the leading 1, then the account range, dates, filters, dovtur and
            // projekodu. CevrimYapilsin goes between projekodu and sirket.
            return NaviWebUtils.ExecuteFunction("Nmuhtopdoviz", 1, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, dovtur, projekodu, CevrimYapilsin, sirket);
        }

        /// <summary>
        /// MUH_ALACTOP_DOVIZ and MUH_BAKIYE_DOVIZ take no CevrimYapilsin. Their calls to
        /// Nmuhtopdoviz end with projekodu and sirket, one argument fewer than MUH_BORCTOP_DOVIZ
        /// sends.
        /// </summary>
        [ExcelFunction(Description = "MUH_ALACTOP_DOVIZ", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_ALACTOP_DOVIZ(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nmuhtopdoviz", 2, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, dovtur, projekodu, sirket);
        }

        [ExcelFunction(Description = "MUH_BAKIYE_DOVIZ", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_BAKIYE_DOVIZ(string heskodbas, string heskodson, string tarihbas, string tarihson, string mas1, string mas2, string digerisim, string olcubirim, short dovtur, string projekodu, string sirket)
        {
            // Leading 3 on Nmuhtopdoviz, with the same shorter argument list as MUH_ALACTOP_DOVIZ.
            return NaviWebUtils.ExecuteFunction("Nmuhtopdoviz", 3, heskodbas, heskodson, tarihbas, tarihson, mas1, mas2, digerisim, olcubirim, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// The call order differs from the signature. The parameters list Depokodu and prokodu
        /// before sube and olcu, but Nstbakiye receives sube and olcu first. Keep the call as
        /// written when changing either side.
        /// </summary>
        [ExcelFunction(Description = "STOK_BAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_BAKIYE(string stkod, string tarihbas, string tarihson, short Depokodu, short prokodu, string sube, short olcu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstbakiye", stkod, tarihbas, tarihson, sube, olcu, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// ESNEK form with yapkod right after stkod. It makes the same reordering of sube and olcu
        /// ahead of Depokodu and prokodu.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_BAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_BAKIYE(string stkod, string yapkod, string tarihbas, string tarihson, short Depokodu, short prokodu, string sube, short olcu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstbakiye", stkod, yapkod, tarihbas, tarihson, sube, olcu, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// Nstmik takes a leading 1 to 4 for GIRMIK, GIRTUT, CIKMIK and CIKTUT. The quantity forms
        /// send olcu then a literal 0, while the amount forms send a literal 1 then dovtur in the
        /// same two slots.
        /// </summary>
        [ExcelFunction(Description = "STOK_GIRMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_GIRMIK(string stkod, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            // Example: STOK_GIRMIK("A", d1, d2, s, 2, t1, t2, 5, 0, c) sends (1, "A", d1, d2, s,
            // 2, 0, t1, t2, 5, 0, c).
            return NaviWebUtils.ExecuteFunction("Nstmik", 1, stkod, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// Same as STOK_GIRMIK with yapkod after stkod, sent to Nesnekstmik.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_GIRMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_GIRMIK(string stkod, string yapkod, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstmik", 1, stkod, yapkod, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// Amount form. There is no olcu parameter, so the literal 1 fills its slot and dovtur
        /// follows.
        /// </summary>
        [ExcelFunction(Description = "STOK_GIRTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_GIRTUT(string stkod, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstmik", 2, stkod, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// ESNEK amount form, with the same literal 1 before dovtur.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_GIRTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_GIRTUT(string stkod, string yapkod, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstmik", 2, stkod, yapkod, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// Leading 3, with the same olcu-then-0 pattern as STOK_GIRMIK.
        /// </summary>
        [ExcelFunction(Description = "STOK_CIKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_CIKMIK(string stkod, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstmik", 3, stkod, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// ESNEK form of STOK_CIKMIK.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_CIKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_CIKMIK(string stkod, string yapkod, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstmik", 3, stkod, yapkod, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// Leading 4, with the same 1-then-dovtur pattern as STOK_GIRTUT.
        /// </summary>
        [ExcelFunction(Description = "STOK_CIKTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_CIKTUT(string stkod, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstmik", 4, stkod, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, sirket);
        }

        /// <summary>
        /// ESNEK form of STOK_CIKTUT.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_CIKTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_CIKTUT(string stkod, string yapkod, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstmik", 4, stkod, yapkod, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, sirket);
        }


        /// <summary>
        /// Nstlokaldepo takes a leading 1, 2 or 3 for the GIRMIK, CIKMIK and BAKIYE forms, followed
        /// by stkod, Depokodu and sirket. No date or branch filters are involved.
        /// </summary>
        [ExcelFunction(Description = "STOK_LOKALDEPOTOPGIRMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_LOKALDEPOTOPGIRMIK(string stkod, short Depokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstlokaldepo", 1, stkod, Depokodu, sirket);
        }

        /// <summary>
        /// Same as STOK_LOKALDEPOTOPGIRMIK with yapkod after stkod, sent to Nesnekstlokaldepo.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_LOKALDEPOTOPGIRMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_LOKALDEPOTOPGIRMIK(string stkod, string yapkod, short Depokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstlokaldepo", 1, stkod, yapkod, Depokodu, sirket);
        }

        /// <summary>
        /// Leading 2 on Nstlokaldepo.
        /// </summary>
        [ExcelFunction(Description = "STOK_LOKALDEPOTOPCIKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_LOKALDEPOTOPCIKMIK(string stkod, short Depokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstlokaldepo", 2, stkod, Depokodu, sirket);
        }


        /// <summary>
        /// Leading 2 on Nesnekstlokaldepo.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_LOKALDEPOTOPCIKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_LOKALDEPOTOPCIKMIK(string stkod, string yapkod, short Depokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstlokaldepo", 2, stkod, yapkod, Depokodu, sirket);
        }


        /// <summary>
        /// Leading 3 on Nstlokaldepo.
        /// </summary>
        [ExcelFunction(Description = "STOK_LOKALDEPOBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_LOKALDEPOBAKIYE(string stkod, short Depokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstlokaldepo", 3, stkod, Depokodu, sirket);
        }


        /// <summary>
        /// Leading 3 on Nesnekstlokaldepo.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_LOKALDEPOBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_LOKALDEPOBAKIYE(string stkod, string yapkod, short Depokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekstlokaldepo", 3, stkod, yapkod, Depokodu, sirket);
        }

        /// <summary>
        /// The range totals on Nsttot mirror the Nstmik pattern and add a fiattipi slot before
        /// sirket. STOK_TOTGIRMIK sends (1, range, group, five kods, dates, sube, olcu, 0, tipbas,
        /// tipson, Depokodu, prokodu, "", sirket).
        /// </summary>
        [ExcelFunction(Description = "STOK_TOTGIRMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_TOTGIRMIK(string stkodbas, string stkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            // The empty string holds the fiattipi position that the TUT forms fill from their
            // caller.
            return NaviWebUtils.ExecuteFunction("Nsttot", 1, stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, "", sirket);
        }

        /// <summary>
        /// yapkodbas and yapkodson follow stkodbas and stkodson. Otherwise the call matches
        /// STOK_TOTGIRMIK, sent to Nesneksttot.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_TOTGIRMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_TOTGIRMIK(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksttot", 1, stkodbas, stkodson, yapkodbas, yapkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, "", sirket);

        }

        /// <summary>
        /// Amount form: a literal 1 in the olcu slot, then dovtur, with the caller's fiattipi
        /// before sirket.
        /// </summary>
        [ExcelFunction(Description = "STOK_TOTGIRTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_TOTGIRTUT(string stkodbas, string stkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string fiattipi, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsttot", 2, stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, fiattipi, sirket);
        }

        /// <summary>
        /// ESNEK amount form on Nesneksttot.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_TOTGIRTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_TOTGIRTUT(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string fiattipi, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksttot", 2, stkodbas, stkodson, yapkodbas, yapkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, fiattipi, sirket);
        }

        /// <summary>
        /// Leading 3, with the same olcu, 0 and "" pattern as STOK_TOTGIRMIK.
        /// </summary>
        [ExcelFunction(Description = "STOK_TOTCIKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_TOTCIKMIK(string stkodbas, string stkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsttot", 3, stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, "", sirket);
        }

        /// <summary>
        /// ESNEK form of STOK_TOTCIKMIK.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_TOTCIKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_TOTCIKMIK(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short olcu, string tipbas, string tipson, short Depokodu, short prokodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksttot", 3, stkodbas, stkodson, yapkodbas, yapkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, olcu, 0, tipbas, tipson, Depokodu, prokodu, "", sirket);
        }

        /// <summary>
        /// Leading 4, with the same 1, dovtur and fiattipi pattern as STOK_TOTGIRTUT.
        /// </summary>
        [ExcelFunction(Description = "STOK_TOTCIKTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_TOTCIKTUT(string stkodbas, string stkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string fiattipi, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nsttot", 4, stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, fiattipi, sirket);
        }

        /// <summary>
        /// ESNEK form of STOK_TOTCIKTUT.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_STOK_TOTCIKTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_STOK_TOTCIKTUT(string stkodbas, string stkodson, string yapkodbas, string yapkodson, string grupkodu, string kod1, string kod2, string kod3, string kod4, string kod5, string tarihbas, string tarihson, string sube, short dovtur, string tipbas, string tipson, short Depokodu, short prokodu, string fiattipi, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesneksttot", 4, stkodbas, stkodson, yapkodbas, yapkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, Depokodu, prokodu, fiattipi, sirket);
        }

        /// <summary>
        /// Two separate date windows, tarihbas–tarihson and vtarihbas–vtarihson, go to Ncrbakiye in
        /// signature order, followed by dovtur, projekodu and sirket.
        /// </summary>
        [ExcelFunction(Description = "CARI_BAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_BAKIYE(string carikod, string tarihbas, string tarihson, string vtarihbas, string vtarihson, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncrbakiye", carikod, tarihbas, tarihson, vtarihbas, vtarihson, dovtur, projekodu, sirket);

        }
        /// <summary>
        /// CARI_BORCTUT and CARI_ALACTUT take the CARI_BAKIYE arguments plus tipbas and tipson
        /// after dovtur. They differ only in routine name.
        /// </summary>
        [ExcelFunction(Description = "CARI_BORCTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_BORCTUT(string carikod, string tarihbas, string tarihson, string vtarihbas, string vtarihson, short dovtur, string tipbas, string tipson, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncrborctut", carikod, tarihbas, tarihson, vtarihbas, vtarihson, dovtur, tipbas, tipson, projekodu, sirket);

        }
        /// <summary>
        /// Same list as CARI_BORCTUT, sent to Ncralactut.
        /// </summary>
        [ExcelFunction(Description = "CARI_ALACTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_ALACTUT(string carikod, string tarihbas, string tarihson, string vtarihbas, string vtarihson, short dovtur, string tipbas, string tipson, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncralactut", carikod, tarihbas, tarihson, vtarihbas, vtarihson, dovtur, tipbas, tipson, projekodu, sirket);

        }

        /// <summary>
        /// The TOT forms replace the single carikod with a range plus grupkodu, kod1 and kod2.
        /// Otherwise they keep the CARI_BAKIYE layout.
        /// </summary>
        [ExcelFunction(Description = "CARI_TOTBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_TOTBAKIYE(string carikodbas, string carikodson, string grupkodu, string kod1, string kod2, string tarihbas, string tarihson, string vtarihbas, string vtarihson, short dovtur, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncrtotbakiye", carikodbas, carikodson, grupkodu, kod1, kod2, tarihbas, tarihson, vtarihbas, vtarihson, dovtur, projekodu, sirket);
        }

        /// <summary>
        /// Adds tipbas and tipson after dovtur, as CARI_BORCTUT does.
        /// </summary>
        [ExcelFunction(Description = "CARI_TOTBORCTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_TOTBORCTUT(string carikodbas, string carikodson, string grupkodu, string kod1, string kod2, string tarihbas, string tarihson, string vtarihbas, string vtarihson, short dovtur, string tipbas, string tipson, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncrtotborctut", carikodbas, carikodson, grupkodu, kod1, kod2, tarihbas, tarihson, vtarihbas, vtarihson, dovtur, tipbas, tipson, projekodu, sirket);
        }

        /// <summary>
        /// Same list as CARI_TOTBORCTUT, sent to Ncrtotalactut.
        /// </summary>
        [ExcelFunction(Description = "CARI_TOTALACTUT", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_TOTALACTUT(string carikodbas, string carikodson, string grupkodu, string kod1, string kod2, string tarihbas, string tarihson, string vtarihbas, string vtarihson, short dovtur, string tipbas, string tipson, string projekodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncrtotalactut", carikodbas, carikodson, grupkodu, kod1, kod2, tarihbas, tarihson, vtarihbas, vtarihson, dovtur, tipbas, tipson, projekodu, sirket);
        }

        /// <summary>
        /// Picks the routine by field number. If sira appears in the fixed list, NmuhbilgiNum is
        /// called, and otherwise NmuhbilgiStr is called. Both get the same three arguments.
        /// </summary>
        [ExcelFunction(Description = "MUH_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_SAHA(string heskod, short sira, string sirket)
        {
            // This list alone decides which routine a field number reaches. If a field changes
            // between number and text, it has to be added here or removed from here.
            var numericFields = new short[] { 1, 2, 13, 20, 21, 24, 25, 26, 32, 39, 40, 41, 42, 43, 44, 45, 46, 57, 58, 61, 62, 63 };

            // Example: sira 13 is listed and goes to NmuhbilgiNum, while sira 3 is not and goes to
            // NmuhbilgiStr. Any number absent from the list, including 0 or a negative value, ends
            // up at the text routine.
            if (numericFields.Contains(sira))
                return NaviWebUtils.ExecuteFunction("NmuhbilgiNum", heskod, sira, sirket);

            return NaviWebUtils.ExecuteFunction("NmuhbilgiStr", heskod, sira, sirket);
        }

        /// <summary>
        /// Same numeric-or-text split as MUH_SAHA, using NcaribilgiNum and NcaribilgiStr.
        /// </summary>
        [ExcelFunction(Description = "CARI_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_SAHA(string carikod, short sira, string sirket)
        {
            // Field numbers routed to the numeric routine. Every other sira goes to the text
            // routine.
            var arraysira = new short[] {
                1, 2, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 34, 35, 40, 41, 46, 53, 54, 57, 58, 59, 65, 67, 69, 75, 76, 77, 78, 79, 80, 81, 82, 91, 92, 97, 98, 101, 102, 103
            };

            // Example: sira 21 is listed and goes to NcaribilgiNum, while sira 3 goes to
            // NcaribilgiStr.
            if (arraysira.Contains(sira))
                return NaviWebUtils.ExecuteFunction("NcaribilgiNum", carikod, sira, sirket);

            return NaviWebUtils.ExecuteFunction("NcaribilgiStr", carikod, sira, sirket);
        }

        /// <summary>
        /// Same split for stock fields, using NstokbilgiNum and NstokbilgiStr.
        /// </summary>
        [ExcelFunction(Description = "STOK_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_SAHA(string stkod, short sira, string sirket)
        {
            // Example: sira 15 is listed and goes to the numeric routine, while sira 17 falls
            // between 16 and 18 and goes to the text routine.
            var numericFields = new short[] { 1, 2, 15, 16, 18, 19, 21, 22, 23, 24, 25, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 45, 47, 48, 49, 50, 51, 58, 59, 60, 61, 62, 63, 64, 65, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 89, 90, 93, 94, 95, 105, 107, 108, 116, 117, 118, 122, 128, 130, 131, 132, 135, 136, 137, 138, 139, 140, 141, 142, 143, 144, 145, 146, 149, 150, 151, 152, 155, 156, 157, 159, 169, 170, 171, 172, 173, 174, 175, 176, 177, 186, 190, 191, 194, 195, 196, 199 };

            if (numericFields.Contains(sira))
                return NaviWebUtils.ExecuteFunction("NstokbilgiNum", stkod, sira, sirket);

            return NaviWebUtils.ExecuteFunction("NstokbilgiStr", stkod, sira, sirket);
        }

        /// <summary>
        /// Same split for cost fields. Tarih is placed between sira and sirket in both calls.
        /// </summary>
        [ExcelFunction(Description = "MALIYET_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MALIYET_SAHA(string malkod, short sira, string Tarih, string sirket)
        {
            // Example: sira 2 and sira 7 are absent from this list, so they reach
            // NmaliyetbilgiStr, while sira 1 and sira 8 reach NmaliyetbilgiNum.
            var numericFields = new short[] { 1, 3, 4, 5, 6, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 45, 46, 47, 48, 49, 50, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77 };


            if (numericFields.Contains(sira))
                return NaviWebUtils.ExecuteFunction("NmaliyetbilgiNum", malkod, sira, Tarih, sirket);

            return NaviWebUtils.ExecuteFunction("NmaliyetbilgiStr", malkod, sira, Tarih, sirket);
        }

        /// <summary>
        /// sc => s : Senet, c : Cek
        /// </summary>
        [ExcelFunction(Description = "MSENCEK_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MSENCEK_SAHA(string sc, string sencek_no, short sira, string sirket)
        {
            // A null, empty or whitespace sc returns null before the field list is consulted, so
            // no remote call is made.
            if (!string.IsNullOrWhiteSpace(sc))
            {
                // The same list is repeated in BSENCEK_SAHA. Changing one without the other makes
                // the two lookups disagree on a field's type.
                var numericFields = new short[] { 1, 16, 17, 23, 24, 25, 26, 27, 36, 37, 40, 41, 42, 50, 51 };


                // Example: sira 16 is listed and takes the numeric branch, while sira 2 takes the
                // text branch.
                if (numericFields.Contains(sira))
                {
                    // The comparison ignores case using the current culture, so "S" and "s" both
                    // select the "MS" tag, and "C" or "c" select "MC".
                    if (sc.Equals("s", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiNum", "MS", sencek_no, sira, sirket);
                    else if (sc.Equals("c", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiNum", "MC", sencek_no, sira, sirket);
                    else
                        return 0;
                }
                else
                {
                    // The text branch picks the same "MS" or "MC" tag, sent to NsenetbilgiStr.
                    if (sc.Equals("s", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiStr", "MS", sencek_no, sira, sirket);
                    else if (sc.Equals("c", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiStr", "MC", sencek_no, sira, sirket);
                    else
                        return string.Empty;
                }
            }

            // Reached only when sc is blank. Any other unrecognised sc returned earlier, with 0
            // for a listed field or an empty string for an unlisted one.
            return null;

        }

        /// <summary>
        /// Belge Senet, Çek
        /// </summary>
        [ExcelFunction(Description = "BSENCEK_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object BSENCEK_SAHA(string sc, string sencek_no, short sira, string sirket)
        {
            // Same structure as MSENCEK_SAHA, but the tags sent are "BS" and "BC". A blank sc
            // returns null.
            if (!string.IsNullOrWhiteSpace(sc))
            {
                // Identical to the list in MSENCEK_SAHA. Keep the two lists in step.
                var numericFields = new short[] { 1, 16, 17, 23, 24, 25, 26, 27, 36, 37, 40, 41, 42, 50, 51 };
                // Example: sira 40 goes to NsenetbilgiNum with "BS" when sc is "s".
                if (numericFields.Contains(sira))
                {
                    // The comparison ignores case using the current culture. An sc other than "s"
                    // or "c" yields 0 in this branch.
                    if (sc.Equals("s", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiNum", "BS", sencek_no, sira, sirket);
                    else if (sc.Equals("c", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiNum", "BC", sencek_no, sira, sirket);
                    else
                        return 0;
                }
                else
                {
                    // Text branch. An sc other than "s" or "c" yields an empty string here.
                    if (sc.Equals("s", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiStr", "BS", sencek_no, sira, sirket);
                    else if (sc.Equals("c", StringComparison.CurrentCultureIgnoreCase))
                        return NaviWebUtils.ExecuteFunction("NsenetbilgiStr", "BC", sencek_no, sira, sirket);
                    else
                        return string.Empty;
                }

            }

            // Reached only when sc is null, empty or whitespace.
            return null;
        }

        /// <summary>
        /// belgetip, belgeno and carikod together name the document. All three go to both routines,
        /// ahead of sira and sirket.
        /// </summary>
        [ExcelFunction(Description = "BELGE_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object BELGE_SAHA(string belgetip, string belgeno, string carikod, short sira, string sirket)
        {
            // Example: sira 5 is listed and goes to NfaturabilgiNum, while sira 2 goes to
            // NfaturabilgiStr.
            var numericFields = new short[] { 1, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 22, 25, 26, 27, 28, 33, 34, 35, 36, 37, 38, 41, 42, 44, 51, 52, 53, 55, 56, 57, 64, 65, 66, 67, 76, 77, 79, 80, 82, 83 };
            // Unlike the other *_SAHA lookups, both outcomes sit in an if/else, so every sira
            // reaches exactly one routine.
            if (numericFields.Contains(sira))
                return NaviWebUtils.ExecuteFunction("NfaturabilgiNum", belgetip, belgeno, carikod, sira, sirket);
            else
                return NaviWebUtils.ExecuteFunction("NfaturabilgiStr", belgetip, belgeno, carikod, sira, sirket);
        }

        /// <summary>
        /// Account code lookup: the range bounds and company go to Nhesapkodugetir in signature
        /// order.
        /// </summary>
        [ExcelFunction(Description = "MUH_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KODU(string heskodbas, string heskodson, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nhesapkodugetir", heskodbas, heskodson, sirket);
        }

        /// <summary>
        /// Six strings in signature order to Ndethesapkodugetir.
        /// </summary>
        [ExcelFunction(Description = "DET_MUH_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DET_MUH_KODU(string hesgrupkod, string agm, string heskodbas, string heskodson, string olcubr, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ndethesapkodugetir", hesgrupkod, agm, heskodbas, heskodson, olcubr, sirket);
        }

        /// <summary>
        /// grupkodu comes before carikod, matching the call order.
        /// </summary>
        [ExcelFunction(Description = "CARI_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object CARI_KODU(string grupkodu, string carikod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ncarikodugetir", grupkodu, carikod, sirket);
        }

        /// <summary>
        /// Group code, the two kod filters, carikod and caritip go to Ndetcarikodugetir in that
        /// order.
        /// </summary>
        [ExcelFunction(Description = "DET_CARI_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DET_CARI_KODU(string grupkodu, string kod1, string kod2, string carikod, string caritip, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ndetcarikodugetir", grupkodu, kod1, kod2, carikod, caritip, sirket);
        }

        /// <summary>
        /// STOK_KODU sends grupkodu before stkod, while STOK_GRUPKODU below sends stkod first. Each
        /// call follows its own signature.
        /// </summary>
        [ExcelFunction(Description = "STOK_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_KODU(string grupkodu, string stkod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstokkodugetir", grupkodu, stkod, sirket);
        }

        /// <summary>
        /// The argument order is stkod, grupkodu, sirket, the reverse of STOK_KODU's first two.
        /// </summary>
        [ExcelFunction(Description = "STOK_GRUPKODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object STOK_GRUPKODU(string stkod, string grupkodu, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nstokgrupkodugetir", stkod, grupkodu, sirket);
        }

        /// <summary>
        /// The five stkod filters precede stkod itself in both the signature and the call.
        /// </summary>
        [ExcelFunction(Description = "DET_STOK_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DET_STOK_KODU(string grupkodu, string stkod1, string stkod2, string stkod3, string stkod4, string stkod5, string stkod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ndetstokkodugetir", grupkodu, stkod1, stkod2, stkod3, stkod4, stkod5, stkod, sirket);
        }

        /// <summary>
        /// Nmuhasebegetir pairs function names with trailing integers exactly as the MUH_MIZAN
        /// wrappers do with Nmizan: AYLIKBORC 1, AYLIKALACAK 2, AYLIKALACAKMIK 3, AYLIKBORCMIK 4,
        /// KUMULEALACAK 5, KUMULEBORC 6, KUMULEALACAKMIK 7, KUMULEBORCMIK 8, AYLIKBAKIYE 9,
        /// KUMULEBAKIYE 10, AYLIKBAKIYEMIK 11, KUMULEBAKIYEMIK 12.
        /// </summary>
        [ExcelFunction(Description = "MUH_AYLIKBORC", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_AYLIKBORC(string heskod, short aykodu, string sirket)
        {
            // The integer goes last, after sirket. Only heskod, aykodu and sirket come from the
            // caller.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 1);
        }

        [ExcelFunction(Description = "MUH_AYLIKALACAK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_AYLIKALACAK(string heskod, short aykodu, string sirket)
        {
            // Passes 2.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 2);
        }

        [ExcelFunction(Description = "MUH_AYLIKBORCMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_AYLIKBORCMIK(string heskod, short aykodu, string sirket)
        {
            // Passes 4, not 3.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 4);
        }

        [ExcelFunction(Description = "MUH_AYLIKALACAKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_AYLIKALACAKMIK(string heskod, short aykodu, string sirket)
        {
            // Passes 3.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 3);
        }

        [ExcelFunction(Description = "MUH_KUMULEBORC", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KUMULEBORC(string heskod, short aykodu, string sirket)
        {
            // Passes 6.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 6);
        }

        [ExcelFunction(Description = "MUH_KUMULEALACAK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KUMULEALACAK(string heskod, short aykodu, string sirket)
        {
            // Passes 5.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 5);
        }

        [ExcelFunction(Description = "MUH_KUMULEBORCMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KUMULEBORCMIK(string heskod, short aykodu, string sirket)
        {
            // Passes 8.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 8);
        }

        [ExcelFunction(Description = "MUH_KUMULEALACAKMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KUMULEALACAKMIK(string heskod, short aykodu, string sirket)
        {
            // Passes 7.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 7);
        }

        [ExcelFunction(Description = "MUH_AYLIKBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_AYLIKBAKIYE(string heskod, short aykodu, string sirket)
        {
            // Passes 9.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 9);
        }

        [ExcelFunction(Description = "MUH_AYLIKBAKIYEMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_AYLIKBAKIYEMIK(string heskod, short aykodu, string sirket)
        {
            // Passes 11.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 11);
        }

        [ExcelFunction(Description = "MUH_KUMULEBAKIYE", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KUMULEBAKIYE(string heskod, short aykodu, string sirket)
        {
            // Passes 10.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 10);
        }

        [ExcelFunction(Description = "MUH_KUMULEBAKIYEMIK", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_KUMULEBAKIYEMIK(string heskod, short aykodu, string sirket)
        {
            // Passes 12.
            return NaviWebUtils.ExecuteFunction("Nmuhasebegetir", heskod, aykodu, sirket, 12);
        }

        /// <summary>
        /// MUH_GRUPKODU and MUH_GRUPISIM share Ngrupkodisim. The trailing 1 or 2 after sirket is
        /// the only difference.
        /// </summary>
        [ExcelFunction(Description = "MUH_GRUPKODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_GRUPKODU(string heskod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Ngrupkodisim", heskod, sirket, 1);
        }

        [ExcelFunction(Description = "MUH_GRUPISIM", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object MUH_GRUPISIM(string heskod, string sirket)
        {
            // Passes 2, after heskod and sirket.
            return NaviWebUtils.ExecuteFunction("Ngrupkodisim", heskod, sirket, 2);
        }

        /// <summary>
        /// The four DOVIZ rate wrappers take no company argument. Each sends Tarih, tip and a
        /// trailing 1 to 4 to Ndov.
        /// </summary>
        [ExcelFunction(Description = "DOVIZ_ALIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_ALIS(string Tarih, short tip)
        {
            return NaviWebUtils.ExecuteFunction("Ndov", Tarih, tip, 1);
        }

        [ExcelFunction(Description = "DOVIZ_SATIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_SATIS(string Tarih, short tip)
        {
            // Passes 2.
            return NaviWebUtils.ExecuteFunction("Ndov", Tarih, tip, 2);
        }

        [ExcelFunction(Description = "DOVIZ_EFFALIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_EFFALIS(string Tarih, short tip)
        {
            // Passes 3.
            return NaviWebUtils.ExecuteFunction("Ndov", Tarih, tip, 3);
        }

        [ExcelFunction(Description = "DOVIZ_EFFSATIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_EFFSATIS(string Tarih, short tip)
        {
            // Passes 4.
            return NaviWebUtils.ExecuteFunction("Ndov", Tarih, tip, 4);
        }

        /// <summary>
        /// Only tip is sent, with no date or company.
        /// </summary>
        [ExcelFunction(Description = "DOVIZ_ISIM", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_ISIM(short tip)
        {
            return NaviWebUtils.ExecuteFunction("Ndovisim", tip);
        }

        /// <summary>
        /// The average-rate wrappers put tip before aykodu, the reverse of the date-first order
        /// used with Ndov. The trailing 1 to 4 follows the same sequence as the DOVIZ rate
        /// wrappers.
        /// </summary>
        [ExcelFunction(Description = "DOVIZ_ORTALIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_ORTALIS(short tip, short aykodu)
        {
            return NaviWebUtils.ExecuteFunction("Nortdoviz", tip, aykodu, 1);
        }

        [ExcelFunction(Description = "DOVIZ_ORTSATIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_ORTSATIS(short tip, short aykodu)
        {
            // Passes 2.
            return NaviWebUtils.ExecuteFunction("Nortdoviz", tip, aykodu, 2);
        }

        [ExcelFunction(Description = "DOVIZ_ORTEFFALIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_ORTEFFALIS(short tip, short aykodu)
        {
            // Passes 3.
            return NaviWebUtils.ExecuteFunction("Nortdoviz", tip, aykodu, 3);
        }

        [ExcelFunction(Description = "DOVIZ_ORTEFFSATIS", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object DOVIZ_ORTEFFSATIS(short tip, short aykodu)
        {
            // Passes 4.
            return NaviWebUtils.ExecuteFunction("Nortdoviz", tip, aykodu, 4);
        }

        /// <summary>
        /// uretmik is a double, so fractional quantities reach Nrecetegetir unchanged after the two
        /// code strings.
        /// </summary>
        [ExcelFunction(Description = "RECETE_GETIR", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object RECETE_GETIR(string mamulkodu, string bilesenkodu, double uretmik, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nrecetegetir", mamulkodu, bilesenkodu, uretmik, sirket);
        }

        /// <summary>
        /// ESNEK form of RECETE_GETIR: each code is followed by its own yapkod, and the call goes
        /// to Nesnekrecetegetir.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_RECETE_GETIR", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_RECETE_GETIR(string mamulkodu, string mamulyapkodu, string bilesenkodu, string bilesenyapkodu, double uretmik, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nesnekrecetegetir", mamulkodu, mamulyapkodu, bilesenkodu, bilesenyapkodu, uretmik, sirket);
        }

        /// <summary>
        /// Sends the statement text Cumle with all nine Par slots, then sirket, to Nnetsissqlyaz.
        /// The remote routine always receives a fixed-length argument list, whichever parameters
        /// the user left empty.
        /// </summary>
        [ExcelFunction(Category = _DorlevelFuncCat, IsVolatile = false, Description = "Dorlevel programındaki istenen herhangi bir tablodaki nümerik bilgilerin, yazılacak sql cümlesi ile ilgili hücreye döndürülmesi için kullanılacak fonksiyondur.")]
        public static object NETSISSQL(string Cumle, string Par1, string Par2, string Par3, string Par4, string Par5, string Par6, string Par7, string Par8, string Par9, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nnetsissqlyaz", Cumle, Par1, Par2, Par3, Par4, Par5, Par6, Par7, Par8, Par9, sirket);
        }

        /// <summary>
        /// Same arguments as the function above, sent to Nnetsissqlyazstr instead.
        /// </summary>
        [ExcelFunction(Description = "NETSISSQLSTR", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object NETSISSQLSTR(string Cumle, string Par1, string Par2, string Par3, string Par4, string Par5, string Par6, string Par7, string Par8, string Par9, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nnetsissqlyazstr", Cumle, Par1, Par2, Par3, Par4, Par5, Par6, Par7, Par8, Par9, sirket);
        }

        /// <summary>
        /// Three strings in signature order to Nyapkodugetir.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_YAPILANDIRMA_KODU", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_YAPILANDIRMA_KODU(string stkod, string yapkod, string sirket)
        {
            return NaviWebUtils.ExecuteFunction("Nyapkodugetir", stkod, yapkod, sirket);
        }

        /// <summary>
        /// Only field numbers 1 to 14 are looked up, and all of them through the text routine.
        /// There is no numeric routine here.
        /// </summary>
        [ExcelFunction(Description = "ESNEK_YAPILANDIRMA_SAHA", Category = _DorlevelFuncCat, IsVolatile = false)]
        public static object ESNEK_YAPILANDIRMA_SAHA(string yapkod, short sira, string sirket)
        {
            // Despite its name, this is a list of short field numbers, not of strings.
            var strings = new short[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };

            // Example: sira 14 goes to NesnekbilgiStr, while sira 15 or 0 skips the remote call.
            if (strings.Contains(sira))
                return NaviWebUtils.ExecuteFunction("NesnekbilgiStr", yapkod, sira, sirket);

            // Any sira outside 1 to 14 returns an empty string without contacting the remote
            // routine.
            return string.Empty;
        }

    }
}
