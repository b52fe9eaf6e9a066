/*
 * Defines spreadsheet functions named with a leading underscore, such as _STNUM and _WSINFO, plus
 * TigerFunctionsMap, which pairs each such spreadsheet name with a bridge method name like StNum.
 * Every function class declares its argument count through FunctionParameters and converts each
 * argument with the int, DateTime or object getter of FunctionBase. It then passes the values in
 * order to GetFormulaResult without naming a method itself. Unlike the Dorlevel functions, these
 * constructors also hand an IBridgeFunctionsMap to the base, along with the bridge client, session
 * id and instance name. Every FunctionName declared in this file is a key of TigerFunctionsMap.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Four-argument function. The first and third arguments are converted to int and the second
    /// and fourth are passed through as objects, so _STNUM(a, b, c, d) reaches GetFormulaResult as
    /// (int, object, int, object).
    /// </summary>
    public class StNumFunction : FunctionBase
    {
        public override string FunctionName => "_STNUM";

        /// <summary>
        /// ParameterType.Any lets the spreadsheet accept any value type in each slot, and
        /// conversion is left to the getters in EvaluateFunction. The number of entries here should
        /// stay equal to the number of indexes EvaluateFunction reads, since it reads parameters[0]
        /// through parameters[3] directly.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public StNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The getter chosen for each index fixes the type that value has when it reaches
            // GetFormulaResult. Swapping GetIntParameterValue for GetParameterValue changes the
            // arguments the bridge receives.
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            int parameter3 = GetIntParameterValue(parameters[2]);
            object parameter4 = GetParameterValue(parameters[3]);

            // No method name is passed here, unlike in the Dorlevel functions, so nothing in this
            // class itself selects which bridge method runs.
            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3, parameter4);

            return result;
        }
    }

    /// <summary>
    /// Seven-argument function and the only one in this file that reads dates. The third and fourth
    /// arguments go through GetDateTimeParameterValue, the first and sixth through the int getter,
    /// and the rest stay objects.
    /// </summary>
    public class StPriceFunction : FunctionBase
    {
        public override string FunctionName => "_STPRICE";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public StPriceFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            // The two DateTime values keep positions three and four in the call below. Arguments
            // are passed positionally, so the order of these locals must match what the bridge
            // method expects.
            DateTime parameter3 = GetDateTimeParameterValue(parameters[2]);
            DateTime parameter4 = GetDateTimeParameterValue(parameters[3]);
            object parameter5 = GetParameterValue(parameters[4]);
            int parameter6 = GetIntParameterValue(parameters[5]);
            object parameter7 = GetParameterValue(parameters[6]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7);

            return result;
        }
    }

    /// <summary>
    /// Six arguments, read as an int, two objects, then three ints.
    /// </summary>
    public class SuppInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SUPPINFO";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public SuppInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            object parameter3 = GetParameterValue(parameters[2]);
            int parameter4 = GetIntParameterValue(parameters[3]);
            int parameter5 = GetIntParameterValue(parameters[4]);
            int parameter6 = GetIntParameterValue(parameters[5]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3, parameter4, parameter5, parameter6);

            return result;
        }
    }

    /// <summary>
    /// Same shape as SuppInfoFunction, but with one extra object argument inserted fourth. That
    /// pushes the three trailing ints to positions five to seven.
    /// </summary>
    public class SuppInfoVrntFunction : FunctionBase
    {
        public override string FunctionName => "_SUPPINFOVRNT";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public SuppInfoVrntFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            object parameter3 = GetParameterValue(parameters[2]);
            object parameter4 = GetParameterValue(parameters[3]);
            int parameter5 = GetIntParameterValue(parameters[4]);
            int parameter6 = GetIntParameterValue(parameters[5]);
            int parameter7 = GetIntParameterValue(parameters[6]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7);

            return result;
        }
    }

    /// <summary>
    /// The largest argument list in this file: eight leading ints followed by one object in ninth
    /// place, all passed to GetFormulaResult in order.
    /// </summary>
    public class SysInfoFunction : FunctionBase
    {
        public override string FunctionName => "_SYSINFO";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public SysInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            int parameter2 = GetIntParameterValue(parameters[1]);
            int parameter3 = GetIntParameterValue(parameters[2]);
            int parameter4 = GetIntParameterValue(parameters[3]);
            int parameter5 = GetIntParameterValue(parameters[4]);
            int parameter6 = GetIntParameterValue(parameters[5]);
            int parameter7 = GetIntParameterValue(parameters[6]);
            int parameter8 = GetIntParameterValue(parameters[7]);
            // The ninth argument is the only one here that reaches the bridge unconverted.
            object parameter9 = GetParameterValue(parameters[8]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3, parameter4, parameter5, parameter6, parameter7, parameter8, parameter9);

            return result;
        }
    }

    /// <summary>
    /// Translates spreadsheet function names into bridge method names. Lookup is exact and
    /// case-sensitive because the dictionary is created with the default string comparer.
    /// </summary>
    public class TigerFunctionsMap : IBridgeFunctionsMap
    {
        /// <summary>
        /// This property is expression-bodied, so every read of Functions builds a new dictionary
        /// from this initializer. A duplicate key added here would make that build throw on every
        /// access, not just once.
        /// </summary>
        public Dictionary<string, string> Functions => new Dictionary<string, string>
        {
            { "_CURRNUM", "CurrNum" },
            { "_CURRNUM2", "CurrNum2" },
            { "_FIRMINFO", "FirmInfo" },
            { "_SPCINFO", "SpcInfo" },
            { "_WHINFO", "WHInfo" },
            { "_DEPTINFO", "DeptInfo" },
            { "_DIVISINFO", "DivisInfo" },
            { "_DBINFO", "DBInfo" },
            { "_DBCOUNT", "DBCount" },
            { "_SQLINFO", "SQLINFO" },
            { "_CURRINFO", "CURRINFO" },
            { "_SYSINFO", "SYSINFO" },
            { "_CONSINFO", "ConsInfo" },
            { "_STINFO", "StInfo" },
            { "_STINFO2", "StInfo2" },
            { "_STNUM", "StNum" },
            { "_STNUM2", "StNum2" },
            { "_STCNUM", "StCNum" },
            { "_STCALC", "StCalc" },
            { "_STPRICE", "StPrice" },
            { "_STDCOST", "StdCost" },
            { "_SUPPINFO", "SuppInfo" },
            { "_SUPPINFOVRNT", "SuppInfoVrnt" },
            { "_STCNUM2", "StCNum2" },
            { "_STCALC2", "StCalc2" },
            { "_ORDCALC", "OrdCalc" },
            { "_ORDCALC2", "OrdCalc2" },
            { "_SRVINFO", "SrvInfo" },
            { "_SRVNUM", "SrvNum" },
            { "_SRVCNUM", "SrvCNum" },
            { "_SRVPRICE", "SrvPrice" },
            { "_SRVCALC", "SrvCalc" },
            { "_SRVCALC2", "SrvCalc2" },
            { "_PROMINFO", "PromInfo" },
            { "_PROMNUM", "PromNum" },
            { "_DISINFO", "DisInfo" },
            { "_DISNUM", "DisNum" },
            { "_DISCALC", "DisCalc" },
            { "_EXPINFO", "ExpInfo" },
            { "_EXPNUM", "ExpNum" },
            { "_EXPCALC", "ExpCalc" },
            { "_CLINFO", "ClInfo" },
            { "_CLNUM", "ClNum" },
            { "_CLCNUM", "ClCNum" },
            { "_CLCALC", "ClCalc" }, 
            { "_CLDUE", "ClDue" },
            { "_CLVAL", "ClVal" },
            { "_CLVAL2", "ClVal2" },
            { "_INVCALC1", "InvCalc1" },
            { "_INVCALC", "InvCalc" },
            { "_CSCALC" , "CSCalc" },
            { "_CSCALC2", "CSCalc2" },
            { "_BNINFO" , "BnInfo" },
            { "_BNACINFO", "BnAcInfo" },
            { "_BNACNUM" , "BnAcNum" },
            { "_BNACCNUM", "BnAcCNum" },
            { "_BNACCALC", "BnAcCalc" },
            { "_CBINFO", "CBInfo" },
            { "_CBCNUM", "CBCNum" },
            { "_CBCNUM2", "CBCNum2" },
            { "_CBCALC", "CBCalc" },
            { "_CBCALC2", "CBCalc2" },
            { "_QCINFO", "QCInfo" },
            { "_WSINFO", "WSInfo" },
            { "_WSNUM", "WSNum" },
            { "_EMPINFO", "EMPInfo" },
            { "_EMPNUM", "EMPNum" },
            { "_OPRINFO", "OPRInfo" },
            { "_RTGINFO", "RTGInfo" },
            { "_BMINFO", "BMInfo" },
            { "_PRDCALC", "PRDCalc" },
            { "_DISPCALC", "DISPCalc" },
            { "_ACINFO", "AcInfo" },
            { "_ACCNUM", "AcCNum" },
            { "_ACCALC", "AcCalc" },
            { "_ACCALCBL", "AcCalcBl" },
            { "_OHPINFO", "OHPInfo" },
            { "_OHPCNUM", "OHPCNum" },
            { "_OHPCALC", "OHPCalc" },
            { "_FAYRNUM", "FAYrNum" },
            { "_SLINFO", "SLInfo" },
            { "_SLCALC", "SLCalc" },
            { "_SLCLINFO", "SLCLInfo" },
            { "_EXTINFO", "ExtInfo" },
            { "_EXTNUM", "ExtNum" },
            { "_EXTSTR", "ExtStr" },
            { "_STDPERINFO", "StdPerInfo" },
            { "_STDPERVAL", "StdPerVal" },
            { "_STDAVGCURR", "StdAvgCurr" },
            { "_EXIMINFO", "ExImInfo" },
            { "_BDGTINFO", "BdgtInfo" },
            { "_BDGTCALC", "BdgtCalc" },
            { "_ACCALCLIST", "AcCalcList" },
            { "_OHPCALCLIST", "OHPCalcList" },
            { "_CLCALCLIST", "ClCalcList" },
            { "_ORDCALCLIST", "OrdCalcList" },
            { "_CBCALCLIST", "CBCalcList" },
            { "_SRVCALCLIST2", "SrvCalcList2" },
            { "_DISCALCLIST", "DisCalcList" },
            { "_EXPCALCLIST", "ExpCalcList" },
            { "_INVCALCLIST1", "InvCalcList1" },
            { "_INVCALCLIST", "InvCalcList" },
            { "_BNACCALCLIST", "BnAcCalcList" },
            { "_STCALCLIST", "StCalcList" },
            { "_CLVALLIST", "ClValList" },
            { "_CSCALCLIST", "CSCalcList" },
            { "_CSCALCLIST2", "CSCalcList2" },
            { "_SRVCALCLIST", "SrvCalcList" }
        };

        /// <summary>
        /// Returns the mapped method name when functionName is a key, and otherwise returns the
        /// input unchanged. For example, "_STNUM" gives "StNum", "_stnum" gives "_stnum" because
        /// case must match, "_FOO" gives "_FOO", and null or an empty string comes back as given.
        /// </summary>
        public string GetMethodName(string functionName)
        {
            // Each read of Functions in this condition and in the return below builds its own
            // dictionary, so a successful lookup constructs the map three times.
            if (!string.IsNullOrEmpty(functionName) && Functions != null && Functions.ContainsKey(functionName))
            {
                return Functions[functionName];
            }
            else
                return functionName;
        }
    }

    /// <summary>
    /// Two arguments: an int followed by an object.
    /// </summary>
    public class WhInfoFunction : FunctionBase
    {
        public override string FunctionName => "_WHINFO";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
        };

        public WhInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2);

            return result;
        }
    }
    
    /// <summary>
    /// Three arguments, read as int, object, int. It differs from WsNumFunction only in the third
    /// argument, which is converted to int here.
    /// </summary>
    public class WsInfoFunction : FunctionBase
    {
        public override string FunctionName => "_WSINFO";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public WsInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            int parameter3 = GetIntParameterValue(parameters[2]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3);

            return result;
        }
    }    

    /// <summary>
    /// Reads int, object, object. Unlike in WsInfoFunction, the third argument is left unconverted
    /// before it reaches GetFormulaResult.
    /// </summary>
    public class WsNumFunction : FunctionBase
    {
        public override string FunctionName => "_WSNUM";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any),
            new ParameterInfo(ParameterType.Any)
        };

        public WsNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int parameter1 = GetIntParameterValue(parameters[0]);
            object parameter2 = GetParameterValue(parameters[1]);
            object parameter3 = GetParameterValue(parameters[2]);

            ParameterValue result = GetFormulaResult(parameter1, parameter2, parameter3);

            return result;
        }
    }
}
