/*
 * Maps underscore-prefixed function names to the names used when calling the bridge, through one
 * static lookup table. Callers pass a name to getBridgeFunctionName and get back either the mapped
 * name or the same name. The table therefore only lists names that change, and any unlisted name
 * passes through untouched.
 */
using System.Collections.Generic;

namespace NavSmartXLAddIn
{
    public static class LFunctionMap
    {
        /// <summary>
        /// Keys are the underscore-prefixed names and values are the names passed on; each value is
        /// used exactly as written, and their casing varies (for example "SQLINFO" next to
        /// "SrvInfo"). Keys must stay unique, because the initializer calls Add for every pair and
        /// a repeated key throws during static initialization, which makes the whole class
        /// unusable. The default string comparer is case-sensitive, so "_stinfo" does not match
        /// "_STINFO".
        /// </summary>
        static readonly SortedDictionary<string, string> fncMap = new SortedDictionary<string, string>()
        {
            // constants
            {"_CURRNUM" , "CurrNum"},
            {"_CURRNUM2" , "CurrNum2"},
            {"_FIRMINFO" , "FirmInfo"},
            {"_SPCINFO" , "SpcInfo"},
            {"_WHINFO" , "WHInfo"},
            {"_DEPTINFO" , "DeptInfo"},
            {"_DIVISINFO" , "DivisInfo"},
            {"_DBINFO" , "DBInfo"},
            {"_DBCOUNT" , "DBCount"},
            {"_SQLINFO" , "SQLINFO"},
            {"_CURRINFO" , "CURRINFO"},
            {"_SYSINFO" , "SYSINFO"},
            {"_CONSINFO" , "ConsInfo"},
            // stok
            {"_STINFO" , "StInfo"},
            {"_STINFO2" , "StInfo2"},
            {"_STNUM" , "StNum"},
            {"_STNUM2" , "StNum2"},
            {"_STCNUM" , "StCNum"},
            {"_STCALC" , "StCalc"},
            {"_STPRICE" , "StPrice"},
            {"_STDCOST" , "StdCost"},
            // supplier/cari
            {"_SUPPINFO" , "SuppInfo"},
            {"_SUPPINFOVRNT" , "SuppInfoVrnt"},
            {"_STCNUM2" , "StCNum2"},
            {"_STCALC2" , "StCalc2"},
            {"_ORDCALC" , "OrdCalc"},
            {"_ORDCALC2" , "OrdCalc2"},
            // service
            {"_SRVINFO" , "SrvInfo"},
            {"_SRVNUM" , "SrvNum"},
            {"_SRVCNUM" , "SrvCNum"},
            {"_SRVPRICE" , "SrvPrice"},
            {"_SRVCALC" , "SrvCalc"},
            {"_SRVCALC2" , "SrvCalc2"},
            // promotion
            {"_PROMINFO" , "PromInfo"},
            {"_PROMNUM" , "PromNum"},
            // discount
            {"_DISINFO" , "DisInfo"},
            {"_DISNUM" , "DisNum"},
            {"_DISCALC" , "DisCalc"},
            // expense
            {"_EXPINFO" , "ExpInfo"},
            {"_EXPNUM" , "ExpNum"},
            {"_EXPCALC" , "ExpCalc"},
            // bank check, notes etc.
            {"_CLINFO" , "ClInfo"},
            {"_CLNUM" , "ClNum"},
            {"_CLCNUM" , "ClCNum"},
            {"_CLCALC" , "ClCalc"},
            {"_CLDUE" , "ClDue"},
            {"_CLVAL" , "ClVal"},
            {"_CLVAL2" , "ClVal2"},
            // invoice
            {"_INVCALC1" , "InvCalc1"},
            {"_INVCALC" , "InvCalc"},
            {"_CSCALC" , "CSCalc"},
            {"_CSCALC2" , "CSCalc2"},
            // bankhesap
            {"_BNINFO" , "BnInfo"},
            {"_BNACINFO" , "BnAcInfo"},
            {"_BNACNUM" , "BnAcNum"},
            {"_BNACCNUM" , "BnAcCNum"},
            {"_BNACCALC" , "BnAcCalc"},
            // cash
            {"_CBINFO" , "CBInfo"},
            {"_CBCNUM" , "CBCNum"},
            {"_CBCNUM2" , "CBCNum2"},
            {"_CBCALC" , "CBCalc"},
            {"_CBCALC2" , "CBCalc2"},
            // quick classes
            {"_QCINFO" , "QCInfo"},
            // work station
            {"_WSINFO" , "WSInfo"},
            {"_WSNUM" , "WSNum"},
            // employee
            {"_EMPINFO" , "EMPInfo"},
            {"_EMPNUM" , "EMPNum"},
            // operation
            {"_OPRINFO" , "OPRInfo"},
            // routing
            {"_RTGINFO" , "RTGInfo"},
            // bom
            {"_BMINFO" , "BMInfo"},
            {"_PRDCALC" , "PRDCalc"},
            {"_DISPCALC" , "DISPCalc"},
            {"_ACINFO", "AcInfo"},
            {"_ACCNUM", "AcCNum"},
            {"_ACCALC", "AcCalc"},
            {"_ACCALCBL", "AcCalcBl"},
            {"_OHPINFO", "OHPInfo"},
            {"_OHPCNUM", "OHPCNum"},
            {"_OHPCALC", "OHPCalc"},
            {"_FAYRNUM", "FAYrNum"},
            {"_SLINFO", "SLInfo"},
            {"_SLCALC", "SLCalc"},
            {"_SLCLINFO", "SLCLInfo"},
            {"_EXTINFO", "ExtInfo"},
            {"_EXTNUM", "ExtNum"},
            {"_EXTSTR", "ExtStr"},
            {"_STDPERINFO", "StdPerInfo"},
            {"_STDPERVAL", "StdPerVal"},
            {"_STDAVGCURR", "StdAvgCurr"},
            {"_EXIMINFO", "ExImInfo"},
            {"_BDGTINFO", "BdgtInfo"},
            {"_BDGTCALC", "BdgtCalc"},
            // list functions
            {"_ACCALCLIST", "AcCalcList"},
            {"_OHPCALCLIST", "OHPCalcList"},
            {"_CLCALCLIST", "ClCalcList"},
            {"_ORDCALCLIST", "OrdCalcList"},
            {"_CBCALCLIST", "CBCalcList"},
            {"_SRVCALCLIST2", "SrvCalcList2"},
            {"_DISCALCLIST", "DisCalcList"},
            {"_EXPCALCLIST", "ExpCalcList"},
            {"_INVCALCLIST1", "InvCalcList1"},
            {"_INVCALCLIST", "InvCalcList"},
            {"_BNACCALCLIST", "BnAcCalcList"},
            {"_STCALCLIST", "StCalcList"},
            {"_CLVALLIST", "ClValList"},
            {"_CSCALCLIST", "CSCalcList"},
            {"_CSCALCLIST2", "CSCalcList2"},
            {"_SRVCALCLIST", "SrvCalcList"},
        };
        /// <summary>
        /// Returns either the mapped value for a known key or the argument itself, so the result is
        /// always the input or one of the table's values.
        /// </summary>
        public static string getBridgeFunctionName(string fncName)
        {
            // Null and empty names skip the lookup, which keeps a null key away from ContainsKey
            // (it throws on null), and they are returned as given.
            if (!string.IsNullOrEmpty(fncName) && fncMap != null && fncMap.ContainsKey(fncName))
            {
                // Example: "_STINFO" gives "StInfo", and "_INVCALCLIST1" gives "InvCalcList1".
                return fncMap[fncName];
            }
            // An unlisted name such as "StInfo" or "_UNKNOWN" comes back unchanged, so applying
            // this to an already translated name leaves it as it is.
            return fncName;
        }
    }
}
