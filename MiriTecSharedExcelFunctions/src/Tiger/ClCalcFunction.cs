/*
 * Defines eight spreadsheet formula functions: _CLCALC, _CLCALCLIST, _CLCNUM, _CLDUE, _CLINFO,
 * _CLNUM, _CLVAL2 and _CLVAL. Each declares a fixed list of required value arguments and reads
 * them by position when a formula is evaluated. Company IDs, group-by types and the _CLINFO info
 * type are converted to integers, and dates are converted to date values. Everything is then
 * passed in declared order to the base GetFormulaResult. ClCalcFunction derives from
 * FunctionBase<double>, while the other seven use the non-generic FunctionBase. No class keeps
 * state: each constructor only forwards the bridge map, service client, session ID and instance
 * name to the base.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// This function takes seven arguments: company, clients, a date range, field values, a
    /// group-by type and a client field. Unlike its neighbours, it derives from the generic
    /// FunctionBase&lt;double&gt;, so anything that relies on the non-generic base type does not
    /// cover this class.
    /// </summary>
    public class ClCalcFunction : FunctionBase<double>
    {
        public override string FunctionName { get { return "_CLCALC"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Entry positions here must match the indices used in EvaluateFunction. After the
                // date range, the order is field values (4), group-by type (5) and client field
                // (6).
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //ToDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValues
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //GroupByType
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //ClientField
                                 };
            }
        }

        public ClCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        /// <summary>
        /// Only the company ID and the group-by type at index 5 go through the integer reader.
        /// Indices 2 and 3 go through the date reader.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            var fieldValues = GetParameterValue(parameters[4]);
            var groupByType = GetIntParameterValue(parameters[5]);
            var clientField = GetParameterValue(parameters[6]);

            // The values are passed in the order they were read, which is the declared parameter
            // order.
            return GetFormulaResult(companyID, clients, fromDate, toDate, fieldValues, groupByType, clientField);
        }
    }

    /// <summary>
    /// This function extends the seven arguments of _CLCALC with transactions, amount types and
    /// ordering at indices 7 to 9. The first seven positions line up exactly with _CLCALC, so a
    /// formula moving from one to the other only appends three arguments.
    /// </summary>
    public class ClCalcListFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CLCALCLIST"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The trailing comma after the last entry adds no element, so there are ten
                // entries, read as indices 0 to 9.
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //ToDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValues
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //GroupByType
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //ClientField
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Transactions
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //AmountTypes
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //OrderBy
                                 };
            }
        }

        public ClCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            var fieldValues = GetParameterValue(parameters[4]);
            var groupByType = GetIntParameterValue(parameters[5]);
            var clientField = GetParameterValue(parameters[6]);
            // The three extra arguments are read as plain parameter values, with no conversion.
            var transactions = GetParameterValue(parameters[7]);
            var amountTypes = GetParameterValue(parameters[8]);
            var orderBy = GetParameterValue(parameters[9]);


            // The ten values are passed in declared order, with the first seven in the same
            // positions as in the _CLCALC call.
            return GetFormulaResult(companyID, clients, fromDate, toDate, fieldValues, groupByType, clientField, transactions, amountTypes, orderBy);
        }
    }

    /// <summary>
    /// This function takes five arguments and no date range: company, clients, a single field
    /// value, a group-by type and a client field.
    /// </summary>
    public class ClCNumFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CLCNUM"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // There are five entries. The group-by type sits at index 3 here, not at index 5
                // as in _CLCALC, because no dates precede it.
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValue
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //GroupByType
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //ClientField
                                 };
            }
        }

        public ClCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fieldValue = GetParameterValue(parameters[2]);
            // Index 3 is converted with the integer reader, just like the group-by type in the
            // other functions.
            var groupByType = GetIntParameterValue(parameters[3]);
            var clientField = GetParameterValue(parameters[4]);

            return GetFormulaResult(companyID, clients, fieldValue, groupByType, clientField);
        }
    }

    /// <summary>
    /// This function takes nine arguments and has two date ranges. The first pair sits at indices 2
    /// and 3 and the due-date pair at indices 4 and 5, followed by field values, group-by type and
    /// client field.
    /// </summary>
    public class ClDueFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CLDUE"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Company ID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //fromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //toDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //fromDueDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //toDueDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValues
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //GroupByType
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //ClientField
                };
            }
        }

        public ClDueFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        /// <summary>
        /// All four dates go through the date reader. The company ID and the group-by type at index
        /// 7 go through the integer reader.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            var fromDueDate = GetDateTimeParameterValue(parameters[4]);
            var toDueDate = GetDateTimeParameterValue(parameters[5]);
            var fieldValues = GetParameterValue(parameters[6]);
            var groupByType = GetIntParameterValue(parameters[7]);
            var clientField = GetParameterValue(parameters[8]);

            // Both date pairs are passed in the order read, with the plain range first and the
            // due-date range second.
            return GetFormulaResult(companyID, clients, fromDate, toDate, fromDueDate, toDueDate, fieldValues, groupByType, clientField);
        }
    }

    /// <summary>
    /// This function declares three arguments: company, clients and an info type.
    /// </summary>
    public class ClInfoFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CLINFO"; } }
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

        public ClInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            // The info type is read as an integer, the same treatment _CBINFO gives its third
            // argument.
            var infoType = GetIntParameterValue(parameters[2]);

            return GetFormulaResult(companyID, clients, infoType);
        }
    }

    /// <summary>
    /// This function declares the same three arguments as _CLINFO, but treats the third one
    /// differently.
    /// </summary>
    public class ClNumFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CLNUM"; } }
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

        public ClNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            // The third argument is read with GetParameterValue rather than the integer reader
            // used by _CLINFO. GetFormulaResult therefore receives it as a plain parameter value,
            // not as an int.
            var infoType = GetParameterValue(parameters[2]);

            return GetFormulaResult(companyID, clients, infoType);
        }
    }

    /// <summary>
    /// This function takes eight arguments and matches _CLVAL through the field values at index 5.
    /// It then inserts transactions at index 6, which moves amount types from index 6 in _CLVAL to
    /// index 7 here.
    /// </summary>
    public class ClVal2Function : FunctionBase
    {
        public override string FunctionName { get { return "_CLVAL2"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The eight entries here must stay in step with indices 0 to 7 read in
                // EvaluateFunction.
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //ToDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //BaseDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValues
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Transactions
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //AmountTypes
                                 };
            }
        }

        public ClVal2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            // A third date, the base date at index 4, is read after the range through the same
            // date reader.
            var baseDate = GetDateTimeParameterValue(parameters[4]);
            var fieldValues = GetParameterValue(parameters[5]);
            var transactions = GetParameterValue(parameters[6]);
            var amountTypes = GetParameterValue(parameters[7]);

            // Transactions are passed before amount types, following the declared order.
            return GetFormulaResult(companyID, clients, fromDate, toDate, baseDate, fieldValues, transactions, amountTypes);
        }
    }

    /// <summary>
    /// This function takes seven arguments: company, clients, a date range, a base date, field
    /// values and amount types.
    /// </summary>
    public class ClValFunction : FunctionBase
    {
        public override string FunctionName { get { return "_CLVAL"; } }
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //CompanyID
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //Clients
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FromDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //ToDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //BaseDate
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required), //FieldValues
                                                                new ParameterInfo(ParameterType.Value,ParameterAttributes.Required) //AmountTypes
                                 };
            }
        }

        public ClValFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var companyID = GetIntParameterValue(parameters[0]);
            var clients = GetParameterValue(parameters[1]);
            var fromDate = GetDateTimeParameterValue(parameters[2]);
            var toDate = GetDateTimeParameterValue(parameters[3]);
            // Three dates, at indices 2, 3 and 4, go through the date reader. Only the company ID
            // is converted to an integer.
            var baseDate = GetDateTimeParameterValue(parameters[4]);
            var fieldValues = GetParameterValue(parameters[5]);
            var amountTypes = GetParameterValue(parameters[6]);

            // Amount types come last, immediately after field values, because this function has no
            // transactions argument.
            return GetFormulaResult(companyID, clients, fromDate, toDate, baseDate, fieldValues, amountTypes);
        }
    }
}
