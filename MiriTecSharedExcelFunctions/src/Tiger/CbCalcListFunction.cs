/*
 * Defines four spreadsheet formula functions, _CBCALCLIST, _CBCNUM2, _CBCNUM and _CBINFO, each a
 * subclass of FunctionBase. Each one declares a fixed list of required value arguments. When a
 * formula is evaluated, it reads those arguments by position through the base class readers. The
 * company ID, the group-by type and the info type go through the integer reader, dates go through
 * the date reader, and everything else is passed as a plain parameter value. Every value then goes
 * in declared order to the base GetFormulaResult, whose return becomes the function's result. The
 * classes hold no state of their own: each constructor only forwards the bridge map, service
 * client, session ID and instance name to the base.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// This is the widest of the four, with ten arguments. After the company and clients come a
    /// date range, sales codes, transactions, a group-by type, field values, amount types and an
    /// ordering argument.
    /// </summary>
    public class CBCalcListFunction : FunctionBase
    {
        /// <summary>
        /// A formula calls the function by this name, and the leading underscore is part of it.
        /// </summary>
        public override string FunctionName { get { return "_CBCALCLIST"; } }
        /// <summary>
        /// A new array is built on each read. The position of each entry is the contract with
        /// EvaluateFunction, which reads parameters[0] through parameters[9] by these same
        /// positions. Inserting or reordering an entry here means shifting every index there as
        /// well.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Company ID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //fromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //toDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //salesCodes
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //transactions
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //groupByType
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //fieldValues
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //amountTypes
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //orderBy
                };
            }
        }

        public CBCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        /// <summary>
        /// The ten arguments are read by index and forwarded in the same order. For example, the
        /// sixth argument (index 5) becomes transactions and is also the sixth value passed to
        /// GetFormulaResult.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Only the company ID and the group-by type at index 6 use the integer reader. The two
            // dates use the date reader, and the rest stay as plain parameter values.
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            var salesCodes = GetParameterValue(parameters[4]);
            var transactions = GetParameterValue(parameters[5]);
            var groupByType = GetIntParameterValue(parameters[6]);
            var fieldValues = GetParameterValue(parameters[7]);
            var amountTypes = GetParameterValue(parameters[8]);
            var orderBy = GetParameterValue(parameters[9]);

            return GetFormulaResult(companyID, clients, fromDate, toDate, salesCodes, transactions, groupByType, fieldValues, amountTypes, orderBy);
        }
    }

    /// <summary>
    /// This seven-argument variant shares the date range and group-by type of _CBCALCLIST. It takes
    /// a single field value and a single sales code, and no transactions, amount types or ordering.
    /// </summary>
    public class CBCNum2Function : FunctionBase
    {
        public override string FunctionName { get { return "_CBCNUM2"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The trailing comma after the last entry is legal in C# and adds no element. The
                // array therefore holds seven entries, matching indices 0 to 6 read below.
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //ToDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValue
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //SalesCode
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //groupByType
                };
            }
        }

        public CBCNum2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            // Here the field value (index 4) comes before the sales code (index 5). _CBCALCLIST
            // uses the reverse order, with sales codes at index 4 and field values at index 7.
            var fieldValue = GetParameterValue(parameters[4]);
            var salesCode = GetParameterValue(parameters[5]);
            var groupByType = GetIntParameterValue(parameters[6]);

            return GetFormulaResult(companyID, clients, fromDate, toDate, fieldValue, salesCode, groupByType);
        }
    }

    /// <summary>
    /// This is the smallest counting variant, with four arguments and no dates or group-by type, so
    /// only the company ID is converted to an integer.
    /// </summary>
    public class CBCNumFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CBCNUM"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The trailing comma adds no element, so there are four entries, read as indices 0
                // to 3.
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValue
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //SalesCode
                };
            }
        }

        public CBCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fieldValue = GetParameterValue(parameters[2]);
            var salesCode = GetParameterValue(parameters[3]);

            return GetFormulaResult(companyID, clients, fieldValue, salesCode);
        }
    }

    /// <summary>
    /// Three arguments are declared: company, clients and an info type. Both the company ID and the
    /// info type are read as integers.
    /// </summary>
    public class CBInfoFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CBINFO"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Company ID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //InfoType
                };
            }
        }

        public CBInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var infoType = GetIntParameterValue(parameters[2]);

            // The integer info type is passed third, after the company ID and the clients value.
            return GetFormulaResult(companyID, clients, infoType);
        }
    }
}
