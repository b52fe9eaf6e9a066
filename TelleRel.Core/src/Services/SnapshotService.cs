/*
 * Keeps tabular snapshots as SQL Server tables in a snapshot database and serves them back with
 * paging, filtering and sorting. SetAsync drops and recreates the table named by the key from a
 * DataTable's columns, then bulk-copies its rows in one transaction; RemoveAsync drops it.
 * GetAsync builds one batch with a page of rows and a filtered row count, using column metadata
 * from GetFieldsAsync to resolve filter types and discard unknown sort columns. The field-values
 * methods list the distinct values of a single column. Filter values are written into the SQL text
 * as quoted literals; only paging values, the outside-supplied where parameters and table names in
 * existence checks are bound as parameters.
 */
using System.Data;
using System.Dynamic;
using System.Globalization;
using System.Text;
using Microsoft.Data.SqlClient;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Helpers.Contracts;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Configuration;
using TelleRel.Core.Features.Report.Queries;

namespace TelleRel.Core.Services;

public partial class SnapshotService : ISnapshotService
{
    /// <summary>
    /// Supplies both the master and the snapshot connection strings; every method opens and
    /// disposes its own connection rather than sharing one.
    /// </summary>
    private readonly INavigatorConfiguration _navConfig;
    /// <summary>
    /// Renders date filter values as SQL and supplies extra date choices added to the value lists
    /// of date columns.
    /// </summary>
    private readonly IDateFilterHelper _dateFilterHelper;

    public SnapshotService(INavigatorConfiguration navConfig,
        IDateFilterHelper dateFilterHelper)
    {
        _navConfig = navConfig;
        _dateFilterHelper = dateFilterHelper;
    }

    /// <summary>
    /// Uses the master connection string, since the snapshot database may not exist yet; the IF NOT
    /// EXISTS guard makes repeated calls a no-op once the database is there.
    /// </summary>
    public void ConfigureDatabase()
    {
        using var connection = new SqlConnection(_navConfig.MasterDatabaseConnectionString);
        connection.Open();

        var query = new StringBuilder();
        query.AppendLine("IF NOT EXISTS(SELECT NAME FROM sys.databases WHERE NAME = 'LMN_SNAPSHOTS')");
        query.AppendLine("BEGIN");
        query.AppendLine("CREATE DATABASE [LMN_SNAPSHOTS]");
        query.AppendLine("END");

        using var command = connection.CreateCommand();
        command.CommandText = query.ToString();

        command.ExecuteNonQuery();
    }

    /// <summary>
    /// The key is the table name, and parameters are positional: [0] page number, [1] page size,
    /// [2] show-all flag, [3] filter list, [4] sort list. Any exception, the argument checks and
    /// cancellation included, comes back as an ErrorResult carrying only the message.
    /// </summary>
    public async Task<Result<PaginatedList<ExpandoObject>>> GetAsync(string key, CancellationToken ct = default, params object[] parameters)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            // Fewer than three values means page number, page size or the show-all flag is absent.
            if (parameters.Length < 3)
            {
                throw new ArgumentException("Required parameters must be set.");
            }

            var result = await GetInternalAsync(key, ct, parameters);

            return new SuccessResult<PaginatedList<ExpandoObject>>(result);
        }
        catch (Exception exp)
        {
            return new ErrorResult<PaginatedList<ExpandoObject>>(exp.Message);
        }
    }

    /// <summary>
    /// Columns are read first because both the WHERE text and the ORDER BY list are checked against
    /// them. The batch holds two statements, a page of rows and then the total count, read in that
    /// order through NextResultAsync.
    /// </summary>
    private async Task<PaginatedList<ExpandoObject>> GetInternalAsync(string tableName, CancellationToken ct, IReadOnlyList<object> parameters)
    {
        ct.ThrowIfCancellationRequested();

        var currentPage = Convert.ToInt32(parameters[0]);
        var pageSize = Convert.ToInt32(parameters[1]);
        var showAll = Convert.ToBoolean(parameters[2]);
        // These casts throw InvalidCastException for other list types; GetAsync turns that into an
        // ErrorResult.
        var filters = (List<WebReportFilterDto>)parameters[3];
        var orderByList = (List<ColumnOrderByDto>)parameters[4];
        var whereCondition = string.Empty;

        // GetFieldsAsync opens its own connection, so this lookup finishes before the main
        // connection is opened.
        var fields = await this.GetFieldsAsync(tableName, ct);
        if (!filters.IsNullOrEmpty())
        {
            whereCondition = this.GetWhereCondition(filters, fields);
        }

        // Sort entries naming columns that are not in the table are dropped; an empty string means
        // no valid sort was given.
        var orderBy = this.GetOrderBy(orderByList, fields);

        await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
        await connection.OpenAsync(ct);

        var query = new StringBuilder();
        query.AppendLine($"SELECT * FROM [{tableName}]");
        if (!string.IsNullOrWhiteSpace(whereCondition))
        {
            query.AppendLine($"WHERE {whereCondition}");
        }
        // OFFSET/FETCH needs an ORDER BY in SQL Server, so ORDER BY 1 (the first column) stands in
        // when no valid sort exists.
        if (!showAll)
        {
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                query.AppendLine($" ORDER BY {orderBy}");
            }
            else
            {
                query.AppendLine("ORDER BY 1");
            }

            // Page numbers are 1-based: page 3 with size 20 skips 40 rows and returns rows 41 to
            // 60. A page number below 1 gives a negative offset, which SQL Server rejects.
            query.AppendLine("OFFSET ((@PageNumber - 1) * @PageSize) ROWS FETCH NEXT @PageSize ROWS ONLY");
        }
        else
        {
            // Show-all returns every matching row, sorted only if a valid sort was given.
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                query.AppendLine($" ORDER BY {orderBy}");
            }
        }
        query.AppendLine(";");

        // The count repeats the same WHERE, so the total is the number of filtered rows, not the
        // size of the page.
        query.AppendLine($"SELECT COUNT(1) AS [TOTAL_ROWS] FROM [{tableName}]");
        if (!string.IsNullOrWhiteSpace(whereCondition))
        {
            query.AppendLine($"WHERE {whereCondition}");
        }
        query.AppendLine(";");

        await using var command = new SqlCommand(query.ToString(), connection);
        // The paging parameters are added only when the query text refers to them.
        if (!showAll)
        {
            command.Parameters.AddWithValue("@PageNumber", currentPage);
            command.Parameters.AddWithValue("@PageSize", pageSize);
        }

        var itemCollection = new List<ExpandoObject>();
        var totalRows = 0;
        await using var reader = await command.ExecuteReaderAsync(ct);
        while (await reader.ReadAsync(ct))
        {
            // Each row becomes an ExpandoObject keyed by column name; TryAdd keeps the first value
            // when two columns share a name, and DBNull values are stored as they are.
            dynamic part = new ExpandoObject();
            for (var i = 0; i < reader.FieldCount; i++)
            {
                ((IDictionary<string, object>)part).TryAdd(reader.GetName(i), reader[i]);
            }

            itemCollection.Add(part);
        }

        await reader.NextResultAsync(ct);
        // The count statement returns one row, so this loop sets totalRows once.
        while (await reader.ReadAsync(ct))
        {
            totalRows = Convert.ToInt32(reader["TOTAL_ROWS"]);
        }

        // Show-all is reported as a single page as large as the total: 250 matching rows give page
        // 1 with page size 250.
        if (showAll)
        {
            currentPage = 1;
            pageSize = totalRows;
        }

        return new PaginatedList<ExpandoObject>(itemCollection, totalRows, currentPage, pageSize);
    }

    /// <summary>
    /// Returns one page of the distinct values of a single column of the snapshot table
    /// LMN_SNAPSHOT_ followed by the request id. Doubling ']' keeps the field name inside its
    /// brackets.
    /// </summary>
    private async Task<PaginatedList<object>> GetInternalAsync(GetReportFieldValuesQuery request, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        var tableName = $"LMN_SNAPSHOT_{request.Id}";
        var fieldName = request.FieldName?.Replace("]", "]]");
        var currentPage = request.CurrentPage;
        var pageSize = request.PageSize;
        var filters = request.FilterList;
        var whereCondition = string.Empty;

        var whereParameters = new List<SqlParameter>();

        if (!filters.IsNullOrEmpty())
        {
            // Filters with no Field get the requested column; the assignment changes the request's
            // own filter objects, not only the new list.
            filters = filters.Select(x =>
            {
                x.Field = string.IsNullOrWhiteSpace(x.Field) ? request.FieldName : x.Field;
                return x;
            }).ToList();

            // This overload returns the SqlParameters for the condition and hands the condition
            // text back through the out argument; the parameters are added to the command below.
            whereParameters = this.GetWhereCondition(filters, out whereCondition);
        }

        await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
        await connection.OpenAsync(ct);

        var query = new StringBuilder();
        // Here the count statement comes first, so the reading order below is the reverse of the
        // other GetInternalAsync.
        query.AppendLine($"SELECT COUNT( DISTINCT [{fieldName}]) AS [TOTAL_ROWS] FROM [{tableName}]");
        if (!string.IsNullOrWhiteSpace(whereCondition))
        {
            query.AppendLine($"WHERE {whereCondition}");
        }

        query.AppendLine(";");
        query.AppendLine($"SELECT DISTINCT [{fieldName}] FROM [{tableName}]");
        if (!string.IsNullOrWhiteSpace(whereCondition))
        {
            query.AppendLine($"WHERE {whereCondition}");
        }

        // Paging is always applied here and also needs the ORDER BY; pages are 1-based.
        query.AppendLine($"order by [{fieldName}]");
        query.AppendLine("OFFSET ((@PageNumber - 1) * @PageSize) ROWS FETCH NEXT @PageSize ROWS ONLY;");

        await using var command = new SqlCommand(query.ToString(), connection);
        command.Parameters.AddRange(whereParameters.ToArray());

        command.Parameters.AddWithValue("@PageNumber", currentPage);
        command.Parameters.AddWithValue("@PageSize", pageSize);

        var totalRows = 0;
        await using var reader = await command.ExecuteReaderAsync(ct);

        while (await reader.ReadAsync(ct))
        {
            totalRows = Convert.ToInt32(reader["TOTAL_ROWS"]);
        }

        await reader.NextResultAsync(ct);
        // Capacity comes from the distinct total, although at most one page of values is read.
        var itemCollection = new List<object>(totalRows);
        while (await reader.ReadAsync(ct))
        {
            // The query selects one column, so only ordinal 0 is read.
            var item = reader.GetValue(0);
            itemCollection.Add(item);
        }

        return new PaginatedList<object>(itemCollection, totalRows, currentPage, pageSize);
    }

    /// <summary>
    /// Date fields are rendered by the date helper. Every other type, strings included, becomes a
    /// Unicode literal with single quotes doubled: O'Brien becomes N'O''Brien', and a null value
    /// becomes N''.
    /// </summary>
    private string GetFormattedFilterValue(string fieldType, string filterValue)
    {
        switch (fieldType)
        {
            case "System.DateTime":
                return _dateFilterHelper.GetParameterSqlValues(filterValue);
            case "System.String":
                return "N'" + filterValue?.Replace("'", "''") + "'";
            default:
                return "N'" + filterValue?.Replace("'", "''") + "'";
        }
    }

    /// <summary>
    /// Keeps only sort entries whose FieldName matches a column name exactly (case-sensitive), in
    /// the given order: Name descending and Qty ascending give "[Name] DESC,[Qty] ASC". A null or
    /// empty list gives an empty string.
    /// </summary>
    private string GetOrderBy(List<ColumnOrderByDto> orders, List<WebReportFieldsDto> fields)
    {
        if (orders == null || orders.Count == 0)
        {
            return string.Empty;
        }

        orders = orders.Where(x => fields.Any(y => y.FieldName == x.FieldName)).ToList();

        var properties = orders.Select(x => $"[{x.FieldName}] {(x.Desc ? "DESC" : "ASC")}");

        return string.Join(",", properties);
    }

    /// <summary>
    /// Builds AND-joined conditions in two passes: first the filters that have a FirstValue, then
    /// those without one, which become a null-or-empty test. It writes FieldType and the cleaned
    /// FieldName back onto the caller's filter objects.
    /// </summary>
    private string GetWhereCondition(List<WebReportFilterDto> filters, List<WebReportFieldsDto> fields)
    {
        var query = new StringBuilder();

        if (filters.Any())
        {
            foreach (var filter in filters)
            {
                var withNullCondition = false;
                // Filters without a first value are handled by the second loop below.
                if (string.IsNullOrEmpty(filter.FirstValue))
                {
                    continue;
                }

                var filterStatement = string.Empty;

                // AND is placed before a condition whenever earlier text already exists.
                if (!string.IsNullOrEmpty(query.ToString())) query.Append(" AND ");
                // A missing FieldType is looked up by the bracket-stripped name. When no column
                // matches, FirstOrDefault returns null and reading FieldType throws
                // NullReferenceException.
                if (string.IsNullOrWhiteSpace(filter.FieldType))
                {
                    var field = fields
                        .FirstOrDefault(f => f.FieldName == filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim());
                    filter.FieldType = field.FieldType;
                }

                // IsNotNullOrEmpty needs no value, so it skips value formatting and gets its own
                // condition further down.
                if (filter.OperandName != FilterOperandType.IsNotNullOrEmpty.ToString())
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for a name that is
                    // not a FilterOperandType member.
                    var objOperand = Enum.Parse(typeof(FilterOperandType), filter.OperandName);
                    switch (objOperand)
                    {
                        // The statement becomes "low AND high", for example N'1' AND N'9',
                        // following the operator text.
                        case FilterOperandType.IsBetween:
                        case FilterOperandType.IsNotBetween:
                            var fromVal = this.GetFormattedFilterValue(filter.FieldType, filter.FirstValue);
                            var toVal = this.GetFormattedFilterValue(filter.FieldType, filter.SecondValue);
                            filterStatement = $"{fromVal} AND {toVal}";
                            break;
                        // FirstValue is a comma-separated list. Empty entries, such as the middle
                        // one in "A,,B" or a trailing comma, add no literal and instead set
                        // withNullCondition; "A,,B" yields (N'A',N'B') plus a null-or-empty
                        // alternative.
                        case FilterOperandType.IsOneOf:
                        case FilterOperandType.IsNotOneOf:
                            filterStatement = string.Empty;
                            var filterValues = filter.FirstValue.Split(',');
                            var plainTextSb = new StringBuilder();

                           for(var i = 0; i< filterValues.Length; i++)
                            {

                                var filterValue = filterValues[i];
                                if (string.IsNullOrEmpty(filterValue))
                                {
                                    withNullCondition = true;
                                    continue;
                                }
                                // A comma is added only after a value has been written, so skipped
                                // empty entries leave no leading or doubled commas.
                                if (!string.IsNullOrEmpty(filterStatement))
                                {
                                    plainTextSb.Append(",");
                                }

                                plainTextSb.Append(this.GetFormattedFilterValue(filter.FieldType, filterValue));

                                filterStatement = plainTextSb.ToString();
                            }

                            filterStatement = $"({filterStatement})";
                            break;
                        case FilterOperandType.EqualTo:
                        case FilterOperandType.NotEqualTo:
                            filterStatement = this.GetFormattedFilterValue(filter.FieldType, filter.FirstValue);
                            break;
                        // Any other operand compares against one formatted value, using the
                        // operator text from GetFilterStr.
                        default:
                            filterStatement = this.GetFormattedFilterValue(filter.FieldType, filter.FirstValue);
                            break;
                    }
                }

                // Brackets are stripped and added back when the condition is written, and the
                // cleaned name is also stored on the filter.
                filter.FieldName = filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                // When empty entries were found, the condition becomes ((col op list) OR ((col IS
                // NULL) OR (col = ''))), so null and empty values match as well.
                if (withNullCondition) query.Append("(");
                if (!string.IsNullOrEmpty(filterStatement))
                    query.Append(string.Format("([{0}] {1} {2})", filter.FieldName, GetFilterStr(filter.OperandName), filterStatement));
                else if (filter.OperandName == FilterOperandType.IsNotNullOrEmpty.ToString())
                    query.Append(string.Format("(([{0}] IS NOT NULL) AND ([{0}] <> ''))", filter.FieldName));

                if (withNullCondition)
                {
                    query.Append(" OR ");
                    query.Append("(");
                    query.Append(string.Format("([{0}] {1} {2})", filter.FieldName, " IS ", "NULL"));
                    query.Append(" OR ");
                    query.Append(string.Format("([{0}] {1} {2})", filter.FieldName, " = ", "''"));
                    query.Append(")");
                    query.Append(")");
                }
            }

            // Second pass: whatever its operand, each filter with no first value matches rows
            // where the column is NULL or an empty string.
            foreach (var emptyfilter in filters.Where(x => string.IsNullOrEmpty(x.FirstValue)))
            {
                if (!string.IsNullOrEmpty(query.ToString())) query.Append(" AND ");
                var emptyFieldName = emptyfilter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                query.Append("(");
                query.Append(string.Format("([{0}] {1} {2})", emptyFieldName, " IS ", "NULL"));
                query.Append(" OR ");
                query.Append(string.Format("([{0}] {1} {2})", emptyFieldName, " = ", "''"));
                query.Append(")");
            }

        }

        return query.ToString();
    }

    /// <summary>
    /// The SQL operator text is the description of the enum member, read through the ToDescription
    /// extension; unknown names throw from Enum.Parse.
    /// </summary>
    private static string GetFilterStr(string operandName)
    {
        var operand = (FilterOperandType)Enum.Parse(typeof(FilterOperandType), operandName);
        return operand.ToDescription();
    }

    /// <summary>
    /// Only a DataTable is written; any other type returns an ErrorResult without touching the
    /// database. Rows whose columns are all DBNull are removed from the caller's DataTable first.
    /// The drop, create, bulk copy and commit share one transaction, so a failure rolls back to the
    /// previous table.
    /// </summary>
    public async Task<Result<bool>> SetAsync(string key, object data, CancellationToken ct = default)
    {
        ct.ThrowIfCancellationRequested();

        if (data is DataTable dataTable)
        {
            await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
            await connection.OpenAsync(ct);

            await using var transaction = await connection.BeginTransactionAsync(ct);

            var nullRows = new List<DataRow>();
            // Rows are collected first and removed afterwards, because removing rows while
            // enumerating Rows would break the enumeration.
            foreach (DataRow row in dataTable.Rows)
            {
                var allValuesNull = dataTable.Columns
                    .OfType<DataColumn>()
                    .All(f => row[f] == DBNull.Value);

                if (allValuesNull)
                {
                    nullRows.Add(row);
                }
            }

            foreach (var nullRow in nullRows)
            {
                dataTable.Rows.Remove(nullRow);
            }

            // Failures before this point, such as opening the connection, are thrown to the caller
            // rather than returned as an ErrorResult.
            try
            {
                var query = new StringBuilder();
                // The transaction-bound overload is used so the check runs on the same connection
                // and transaction as the drop.
                if (await IsTableExistsAsync(key, (SqlTransaction)transaction))
                {
                    query.AppendLine($"DROP TABLE {key};");
                }

                // Column types come from GetSqlType, with nullability taken from each column's
                // AllowDBNull.
                query.AppendLine(GenerateTableCreateQuery(dataTable, key));

                var command = transaction.Connection.CreateCommand();
                command.CommandText = query.ToString();
                command.Transaction = transaction;
                await command.ExecuteNonQueryAsync(ct);

                // The bulk copy joins the same transaction; rows go in batches of 1000, and
                // nothing is kept unless the commit below succeeds.
                using var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, (SqlTransaction)transaction);
                bulkCopy.DestinationTableName = key;
                bulkCopy.BatchSize = 1000;

                // Columns are mapped by name, so the copy does not depend on column order.
                foreach (DataColumn column in dataTable.Columns)
                {
                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }

                await bulkCopy.WriteToServerAsync(dataTable, ct);

                await transaction.CommitAsync(ct);
                return new SuccessResult<bool>(true);
            }
            catch (Exception exp)
            {
                // Rollback undoes the drop as well, and the error message is returned instead of
                // thrown.
                await transaction.RollbackAsync(ct);

                return new ErrorResult<bool>(exp.Message);
            }
        }

        return new ErrorResult<bool>("data parameter is not type of DataTable!");
    }

    /// <summary>
    /// Runs inside the caller's transaction. sysobjects rows with xtype 'U' are user tables, and
    /// the name is bound as a parameter and matched exactly.
    /// </summary>
    private static async Task<bool> IsTableExistsAsync(string tableName, SqlTransaction transaction)
    {
        await using var command = transaction.Connection.CreateCommand();

        command.Transaction = transaction;
        command.CommandText = "SELECT COUNT(1) FROM dbo.sysobjects WHERE xtype='U' AND name=@TableName";
        command.Parameters.AddWithValue("@TableName", tableName);

        var result = await command.ExecuteScalarAsync();

        return Convert.ToInt32(result) > 0;
    }

    /// <summary>
    /// Public variant that opens its own snapshot connection, for callers that have no transaction.
    /// </summary>
    public async Task<bool> IsTableExistsAsync(string tableName, CancellationToken ct = default)
    {
        await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
        await connection.OpenAsync(ct);

        await using var command = connection.CreateCommand();

        command.CommandText = "SELECT COUNT(1) FROM dbo.sysobjects WHERE xtype='U' AND name=@TableName";
        command.Parameters.AddWithValue("@TableName", tableName);

        var result = await command.ExecuteScalarAsync(ct);

        return Convert.ToInt32(result) > 0;
    }

    /// <summary>
    /// Writes one line per column with the separator before every column but the first: an int Id
    /// that disallows nulls and a string Name give "[Id] int NOT NULL" and " ,[Name] nvarchar(max)
    /// NULL".
    /// </summary>
    private static string GenerateTableCreateQuery(DataTable table, string tableName)
    {
        var sb = new StringBuilder();

        sb.AppendLine($"CREATE TABLE [{tableName}] (");

        var separator = string.Empty;
        foreach (DataColumn column in table.Columns)
        {
            sb.AppendLine($"{separator}[{column.ColumnName}] {GetSqlType(column)}");
            separator = " ,";
        }
        sb.AppendLine(")");

        return sb.ToString();

    }

    /// <summary>
    /// Maps the column's CLR type to a SQL Server type; a type not in the map yields an empty
    /// string, with no nullability.
    /// </summary>
    private static string GetSqlType(DataColumn column)
    {
        var typeMappings = new Dictionary<Type, string>
        {
            { typeof(string), "nvarchar(max)" },
            { typeof(bool), "bit" },
            { typeof(Int16), "smallint" },
            { typeof(Int32), "int" },
            { typeof(Int64), "bigint" },
            { typeof(double), "float" },
            { typeof(decimal), "decimal(18,4)" },
            { typeof(byte), "tinyint" },
            { typeof(byte[]), "varbinary(255)" },
            { typeof(DateTime), "datetime" },
            { typeof(DateTimeOffset), "datetimeoffset" },
            { typeof(TimeSpan), "time" },
            { typeof(Guid), "uniqueidentifier" }
        };

        if (!typeMappings.TryGetValue(column.DataType, out var sqlType))
        {
            return string.Empty;
        }

        // AllowDBNull decides NULL or NOT NULL; DataColumn allows nulls unless told otherwise.
        var nullable = column.AllowDBNull ? "NULL" : "NOT NULL";
        return sqlType + " " + nullable;

    }

    /// <summary>
    /// Reads the column names and xtype codes from syscolumns for the table id found by name;
    /// Caption is set to the column name. A table that does not exist yields an empty list.
    /// </summary>
    public async Task<List<WebReportFieldsDto>> GetFieldsAsync(string key, CancellationToken ct = default)
    {
        await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
        await connection.OpenAsync(ct);

        await using var command = new SqlCommand(
            "SELECT name, xtype FROM dbo.syscolumns WHERE (id = (SELECT id FROM dbo.sysobjects WHERE name=@TableName))", connection);

        command.Parameters.AddWithValue("@TableName", key);

        await using var reader = await command.ExecuteReaderAsync(ct);

        var result = new List<WebReportFieldsDto>();
        while (await reader.ReadAsync(ct))
        {
            result.Add(new WebReportFieldsDto
            {
                FieldName = reader["name"].ToString(),
                Caption = reader["name"].ToString(),
                FieldXType = Convert.ToInt32(reader["xtype"])
            });
        }

        return result;
    }

    /// <summary>
    /// Returns every distinct value of one column as a string, sorted with the default string
    /// comparer.
    /// </summary>
    public async Task<List<string>> GetFieldValuesAsync(string key, string fieldName, CancellationToken ct = default)
    {
        await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
        await connection.OpenAsync(ct);

        var query = $"SELECT DISTINCT [{fieldName?.Replace("]", "]]")}] FROM [{key?.Replace("]", "]]")}]";

        await using var command = new SqlCommand(query, connection);

        await using var reader = await command.ExecuteReaderAsync(ct);

        var result = new List<string>();
        // An empty table returns an empty list, without the extra date values.
        if (!reader.HasRows)
        {
            return result;
        }

        // The column type is read from the result schema before any row is read.
        var columnType = reader.GetFieldType(0);
        if (columnType == typeof(DateTime))
        {
            // For date columns the helper's date choices are added first and then sorted together
            // with the real values.
            result.AddRange(_dateFilterHelper.GetDateFilterValues());
        }

        while (await reader.ReadAsync(ct))
        {
            var item = reader.GetValue(0);
            // Decimal and double values are printed through double with the invariant culture, so
            // a decimal 12.5000 becomes "12.5".
            if (columnType == typeof(decimal)
                || columnType == typeof(double))
            {
                result.Add(Convert.ToDouble(item).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                // DBNull prints as an empty string, so a NULL appears as "" in the list.
                result.Add(item.ToString());
            }
        }

        return result.OrderBy(p => p).ToList();
    }

    /// <summary>
    /// Delegates to the paged GetInternalAsync that takes the query request.
    /// </summary>
    public async Task<PaginatedList<object>> GetFieldValuesAsync(GetReportFieldValuesQuery request, CancellationToken ct = default)
    {
        return await GetInternalAsync(request, ct);
    }

    /// <summary>
    /// Drops the table in a transaction when it exists; when it does not, nothing is run and the
    /// uncommitted transaction is disposed. Unlike SetAsync, failures are rolled back and rethrown
    /// rather than returned.
    /// </summary>
    public async Task RemoveAsync(string key, CancellationToken ct = default)
    {
        ct.ThrowIfCancellationRequested();

        await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);
        await connection.OpenAsync(ct);

        await using var transaction = await connection.BeginTransactionAsync(ct);

        if (await IsTableExistsAsync(key, (SqlTransaction)transaction))
        {
            try
            {
                var query = new StringBuilder();

                if (await IsTableExistsAsync(key, (SqlTransaction)transaction))
                {
                    query.AppendLine($"DROP TABLE {key};");
                }

                var command = transaction.Connection.CreateCommand();
                command.CommandText = query.ToString();
                command.Transaction = transaction;

                // The command runs on the transaction's connection and is committed only after the
                // drop succeeds.
                await command.ExecuteNonQueryAsync(ct);

                await transaction.CommitAsync(ct);
            }
            catch (Exception)
            {
                await transaction.RollbackAsync(ct);
                throw;
            }
        }
    }
}
