/*
 * Stores DataTables as SQL Server tables in a snapshot database, keyed by table name, and reads
 * them back as paged dynamic rows. SetAsync replaces a table inside one transaction: it drops any
 * existing table, creates a new one from the DataTable's column types, and bulk-copies every row
 * that has at least one non-null value. GetAsync reads the table's column list first, uses it to
 * build a filtered, ordered SELECT together with a COUNT, and sends both in one batch.
 * GetFieldsAsync and GetFieldValuesAsync return column metadata and distinct column values for
 * building filters. RemoveAsync drops a table, and ConfigureDatabase creates the snapshot database
 * through the master connection.
 */
using Microsoft.Data.SqlClient;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Helpers.Contracts;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Configuration;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Services
{
    public class SnapshotService : ISnapshotService
    {
        private readonly INavigatorConfiguration _navConfig;
        private readonly IDateFilterHelper _dateFilterHelper;

        public SnapshotService(INavigatorConfiguration navConfig, IDateFilterHelper dateFilterHelper)
        {
            _navConfig = navConfig;
            _dateFilterHelper = dateFilterHelper;
        }

        /// <summary>
        /// Runs against the master connection string and can be repeated safely, because IF NOT
        /// EXISTS skips creation once the database is there; the database name is fixed in the
        /// batch.
        /// </summary>
        public void ConfigureDatabase()
        {
            using (var connection = new SqlConnection(_navConfig.MasterDatabaseConnectionString))
            {
                connection.Open();
                var builder = new StringBuilder();

                builder.AppendLine("IF NOT EXISTS(SELECT NAME FROM sys.databases WHERE NAME = 'PRINELIN_SNAPSHOTS')");
                builder.AppendLine("BEGIN");
                builder.AppendLine("CREATE DATABASE [PRINELIN_SNAPSHOTS]");
                builder.AppendLine("END");

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = builder.ToString();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The parameters are positional: [0] page number, [1] page size, [2] show-all flag,
        /// optionally [3] a List&lt;WebReportFilterDto&gt; and [4] a List&lt;ColumnOrderByDto&gt;.
        /// Any exception, including bad casts, SQL errors and cancellation, is turned into an
        /// ErrorResult carrying its message.
        /// </summary>
        public async Task<Result<PaginatedList<ExpandoObject>>> GetAsync(
            string key,
            CancellationToken ct = default,
            params object[] parameters)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key));
                if (parameters.Length < 3) throw new ArgumentException("Required parameters must be set.");

                return new SuccessResult<PaginatedList<ExpandoObject>>(await GetInternalAsync(key, ct, parameters));
            }
            catch (Exception ex)
            {
                return new ErrorResult<PaginatedList<ExpandoObject>>(ex.Message);
            }
        }

        /// <summary>
        /// The column list is loaded before the query is built, so that filters without a type and
        /// sort entries can be checked against the table's real columns.
        /// </summary>
        private async Task<PaginatedList<ExpandoObject>> GetInternalAsync(
            string tableName,
            CancellationToken ct,
            IReadOnlyList<object> parameters)
        {
            ct.ThrowIfCancellationRequested();

            var currentPage = Convert.ToInt32(parameters[0]);
            var pageSize = Convert.ToInt32(parameters[1]);
            var showAll = Convert.ToBoolean(parameters[2]);
            // These are direct casts, so a value of another list type throws InvalidCastException,
            // which GetAsync returns as an error; a null entry gives null.
            var filters = parameters.Count > 3 ? (List<WebReportFilterDto>)parameters[3] : null;
            var orderByList = parameters.Count > 4 ? (List<ColumnOrderByDto>)parameters[4] : null;

            var whereCondition = string.Empty;
            var fields = await GetFieldsAsync(tableName, ct);

            if (!filters.IsNullOrEmpty())
            {
                whereCondition = GetWhereCondition(filters, fields);
            }

            // Returns an empty string when no order is given or when none of the requested columns
            // exist.
            var orderBy = GetOrderBy(orderByList, fields);

            await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);

            await connection.OpenAsync(ct);

            var query = new StringBuilder();
            query.AppendLine("SELECT * FROM " + QuoteIdentifier(tableName));

            if (!string.IsNullOrWhiteSpace(whereCondition))
            {
                query.AppendLine("WHERE " + whereCondition);
            }

            // SQL Server only allows OFFSET/FETCH after an ORDER BY, so paging falls back to
            // sorting by the first column when no usable order exists.
            if (!showAll)
            {
                if (!string.IsNullOrWhiteSpace(orderBy))
                {
                    query.AppendLine(" ORDER BY " + orderBy);
                }
                else
                {
                    query.AppendLine("ORDER BY 1");
                }

                // Pages are 1-based: page 3 with size 20 skips 40 rows and returns rows 41 to 60.
                // Page 0 gives a negative offset, which the server rejects.
                query.AppendLine("OFFSET ((@PageNumber - 1) * @PageSize) ROWS FETCH NEXT @PageSize ROWS ONLY");
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(orderBy))
                {
                    query.AppendLine(" ORDER BY " + orderBy);
                }
            }

            query.AppendLine(";");
            // The count reuses the same WHERE clause but has no paging, so it reports every
            // matching row rather than the size of the page.
            query.AppendLine("SELECT COUNT(1) AS [TOTAL_ROWS] FROM " + QuoteIdentifier(tableName));

            if (!string.IsNullOrWhiteSpace(whereCondition))
            {
                query.AppendLine("WHERE " + whereCondition);
            }

            query.AppendLine(";");

            await using var command = new SqlCommand(query.ToString(), connection);

            // The parameters are added only when the OFFSET clause that refers to them was
            // emitted.
            if (!showAll)
            {
                command.Parameters.AddWithValue("@PageNumber", currentPage);
                command.Parameters.AddWithValue("@PageSize", pageSize);
            }

            var items = new List<ExpandoObject>();
            var totalRows = 0;

            await using var reader = await command.ExecuteReaderAsync(ct);

            while (await reader.ReadAsync(ct))
            {
                var row = new ExpandoObject();

                // TryAdd keeps the first of any duplicate column names, and database NULLs are
                // stored as DBNull.Value.
                for (var i = 0; i < reader.FieldCount; i++)
                    row.TryAdd(reader.GetName(i), reader[i]);

                items.Add(row);
            }

            // Moves to the second statement's result set, the single-row count.
            await reader.NextResultAsync(ct);

            while (await reader.ReadAsync(ct))
            {
                totalRows = Convert.ToInt32(reader["TOTAL_ROWS"]);
            }

            // Show-all is reported as one page holding everything: 250 matching rows give page 1
            // with page size 250.
            if (showAll)
            {
                currentPage = 1;
                pageSize = totalRows;
            }

            return new PaginatedList<ExpandoObject>(items, totalRows, currentPage, pageSize);
        }

        /// <summary>
        /// Produces SQL literal text. Dates are delegated to the helper. Strings become Unicode
        /// literals with quotes doubled, so O'Neil becomes N'O''Neil'. Any other type stays bare if
        /// it parses as an invariant float, so "12.5" stays 12.5, while "1,5" becomes N'1,5'.
        /// </summary>
        private string GetFormattedFilterValue(string fieldType, string filterValue)
        {
            switch (fieldType)
            {
                case "System.DateTime":
                    return _dateFilterHelper.GetParameterSqlValues(filterValue);
                case "System.String":
                    return "N'" + EscapeLiteral(filterValue) + "'";
                default:
                    return double.TryParse(filterValue, NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                        ? filterValue
                        : "N'" + EscapeLiteral(filterValue) + "'";
            }
        }

        /// <summary>
        /// Doubling each single quote keeps it inside the literal; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value) => value?.Replace("'", "''");

        /// <summary>
        /// A closing bracket is doubled so the name cannot end the identifier early: a]b becomes
        /// [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name) => "[" + name?.Replace("]", "]]") + "]";

        private string GetOrderBy(
            List<ColumnOrderByDto> orders,
            List<WebReportFieldsDto> fields)
        {
            if (orders == null || orders.Count == 0)
                return string.Empty;

            // Entries naming no existing column are dropped: Name desc plus Bogus asc gives
            // "[Name] DESC".
            orders = orders
                .Where(x => fields.Any(y => y.FieldName == x.FieldName))
                .ToList();

            var orderList = orders
                .Select(x =>
                    "[" + x.FieldName + "] " + (x.Desc ? "DESC" : "ASC"));

            return string.Join(",", orderList);
        }

        /// <summary>
        /// Each filter that has a value becomes "([Field] operator value)", and the clauses are
        /// joined with AND. The filter objects passed in are changed: a missing FieldType is filled
        /// from the column list, and brackets are stripped from FieldName.
        /// </summary>
        private string GetWhereCondition(
            List<WebReportFilterDto> filters,
            List<WebReportFieldsDto> fields)
        {
            var builder = new StringBuilder();

            if (filters.Any())
            {
                foreach (var filter in filters)
                {
                    var filterStatement = string.Empty;

                    // As in the other copy of this service: a filter with no value (a filter field
                    // the report offers, not yet used) narrows nothing.
                    if (string.IsNullOrEmpty(filter.FirstValue))
                    {
                        continue;
                    }

                    // The separator depends on what has already been written rather than on the
                    // loop index, so skipped filters never leave a leading or doubled AND.
                    if (!string.IsNullOrEmpty(builder.ToString()))
                    {
                        builder.Append(" AND ");
                    }

                    if (string.IsNullOrWhiteSpace(filter.FieldType))
                    {
                        // Brackets and spaces are removed before matching, because column names
                        // from GetFieldsAsync are bare.
                        var field = fields.FirstOrDefault(f => f.FieldName == filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim());
                        filter.FieldType = field.FieldType;
                    }

                    // With the None operand the value part stays empty, and the clause holds only
                    // the field and the operator text.
                    if (filter.OperandName != FilterOperandType.None.ToString())
                    {
                        var operandValue = Enum.Parse(typeof(FilterOperandType), filter.OperandName);

                        switch (operandValue)
                        {
                            case FilterOperandType.Between:
                            case FilterOperandType.NotBetween:
                                // Each bound is formatted separately, so a numeric range 1 to 5
                                // gives "1 AND 5" and a string range gives "N'a' AND N'z'".
                                var firstValue = GetFormattedFilterValue(filter.FieldType, filter.FirstValue);
                                var secondValue = GetFormattedFilterValue(filter.FieldType, filter.SecondValue);

                                filterStatement = string.Format("{0} AND {1}", firstValue, secondValue);
                                break;
                            case FilterOperandType.In:
                            case FilterOperandType.NotIn:
                                filterStatement = string.Empty;

                                // The first value is split on commas and each piece is formatted,
                                // so a string field with "a,b" gives (N'a',N'b'). The pieces are
                                // not trimmed, so "a, b" yields N' b', and a value cannot itself
                                // contain a comma.
                                var filterValues = filter.FirstValue.Split(',');
                                var stringValueBuilder = new StringBuilder();

                                for (var i = 0; i < filterValues.Length; i++)
                                {
                                    // filterStatement is empty only before the first value is
                                    // appended, so a comma is written between values but not
                                    // before the first one.
                                    if (!string.IsNullOrEmpty(filterStatement))
                                    {
                                        stringValueBuilder.Append(',');
                                    }

                                    stringValueBuilder.Append(GetFormattedFilterValue(filter.FieldType, filterValues[i]));
                                    filterStatement = stringValueBuilder.ToString();
                                }

                                filterStatement = string.Format("({0})", filterStatement);
                                break;
                            case FilterOperandType.GreaterThan:
                            case FilterOperandType.LessThan:
                                filterStatement = GetFormattedFilterValue(filter.FieldType, filter.FirstValue);
                                break;
                            default:
                                filterStatement = GetFormattedFilterValue(filter.FieldType, filter.FirstValue);
                                break;
                        }
                    }

                    // Stripping the brackets and then adding them back means both "[Name]" and
                    // "Name" produce [Name].
                    filter.FieldName = filter.FieldName.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                    builder.Append(string.Format("([{0}] {1} {2})", filter.FieldName, GetFilterStr(filter.OperandName), filterStatement));
                }
            }

            return builder.ToString();
        }

        private static string GetFilterStr(string operandName)
        {
            // An unknown operand name makes Enum.Parse throw ArgumentException, which reaches
            // GetAsync as an error result; the operator text comes from the ToDescription
            // extension.
            var operand = (FilterOperandType)Enum.Parse(typeof(FilterOperandType), operandName);
            return operand.ToDescription();
        }

        /// <summary>
        /// Input that is not a DataTable returns an error before any connection is opened. Rows
        /// whose values are all DBNull are removed from the caller's own table. Failures while
        /// opening or beginning the transaction propagate as exceptions; only failures during the
        /// drop, create or copy are returned as an ErrorResult.
        /// </summary>
        public async Task<Result<bool>> SetAsync(
            string key, 
            object data, 
            CancellationToken ct = default)
        {
            ct.ThrowIfCancellationRequested();

            if (data is not System.Data.DataTable inputTable)
            {
                return new ErrorResult<bool>("data parameter is not type of DataTable!");
            }

            var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);

            try
            {
                await connection.OpenAsync(ct);

                var transaction = await connection.BeginTransactionAsync(ct);

                try
                {
                    // Rows are collected first and removed afterwards, because removing from Rows
                    // while enumerating it would break the enumeration.
                    var nullRows = new List<System.Data.DataRow>();

                    foreach (System.Data.DataRow row in inputTable.Rows)
                    {
                        // A table with no columns counts every row as all-null, so all of its rows
                        // are removed.
                        bool allValuesNull = inputTable.Columns.OfType<System.Data.DataColumn>()
                            .All(f => row[f] == DBNull.Value);

                        if (allValuesNull)
                        {
                            nullRows.Add(row);
                        }
                    }

                    foreach (var nullRow in nullRows)
                    {
                        inputTable.Rows.Remove(nullRow);
                    }

                    try
                    {
                        var builder = new StringBuilder();

                        // The check runs on the same transaction, so it sees the state that the
                        // DROP will act on.
                        if (await IsTableExistsAsync(key, (SqlTransaction)transaction))
                        {
                            builder.AppendLine("DROP TABLE " + QuoteIdentifier(key) + ";");
                        }

                        // A column whose type has no mapping gets no SQL type, so the CREATE fails
                        // and the transaction is rolled back.
                        builder.AppendLine(GenerateTableCreateQuery(inputTable, key));
                        var command = transaction.Connection.CreateCommand();

                        command.CommandText = builder.ToString();
                        command.Transaction = transaction;

                        await command.ExecuteNonQueryAsync(ct);

                        using (var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, (SqlTransaction)transaction))
                        {
                            bulkCopy.DestinationTableName = key;
                            // Rows are sent in batches of 1000 within the one transaction: 2500
                            // rows go in three batches.
                            bulkCopy.BatchSize = 1000;

                            foreach (System.Data.DataColumn c in inputTable.Columns)
                            {
                                // Mapping by name lets each source column reach its destination
                                // column whatever their positions.
                                bulkCopy.ColumnMappings.Add(c.ColumnName, c.ColumnName);
                            }

                            await bulkCopy.WriteToServerAsync(inputTable, ct);
                            // The commit happens only after the copy finishes, so the drop, create
                            // and insert either all take effect or none do.
                            await transaction.CommitAsync(ct);

                            return new SuccessResult<bool>(true);
                        }
                    }
                    catch (Exception exSql)
                    {
                        // Rolling back leaves any previous table with the same key in place.
                        await transaction.RollbackAsync(ct);
                        return new ErrorResult<bool>(exSql.Message);
                    }
                }
                finally
                {
                    // The transaction and connection are not declared with using, so these finally
                    // blocks dispose them on every path.
                    await transaction.DisposeAsync();
                }
            }
            finally
            {
                await connection.DisposeAsync();
            }
        }

        private static async Task<bool> IsTableExistsAsync(
            string tableName,
            SqlTransaction transaction)
        {
            await using var command = transaction.Connection.CreateCommand();

            command.Transaction = transaction;
            // Only user tables (xtype 'U') are counted, matched by name alone and without a
            // schema.
            command.CommandText = "SELECT COUNT(1) FROM dbo.sysobjects WHERE xtype='U' AND name=@TableName";

            command.Parameters.AddWithValue("@TableName", tableName);

            var result = await command.ExecuteScalarAsync();

            return Convert.ToInt32(result) > 0;
        }

        /// <summary>
        /// Check if table exists in database
        /// </summary>
        public async Task<bool> IsTableExistsAsync(
            string tableName,
            CancellationToken ct = default)
        {
            // Opens its own connection and runs outside any transaction, unlike the private
            // overload above.
            await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);

            await connection.OpenAsync(ct);

            await using var command = connection.CreateCommand();

            command.CommandText = "SELECT COUNT(1) FROM dbo.sysobjects WHERE xtype='U' AND name=@TableName";
            command.Parameters.AddWithValue("@TableName", tableName);

            var result = await command.ExecuteScalarAsync(ct);

            return Convert.ToInt32(result) > 0;
        }

        /// <summary>
        /// Generates SQL table create query
        /// </summary>
        /// <param name="tableName">Table name that will be used in SQL query</param>
        private static string GenerateTableCreateQuery(
            System.Data.DataTable table, 
            string tableName)
        {
            var builder = new StringBuilder();

            // For an int column Id that disallows nulls and a string column Name, the result is
            // CREATE TABLE [key] ( [Id] int NOT NULL ,[Name] nvarchar(max) NULL ).
            builder.AppendLine("CREATE TABLE " + QuoteIdentifier(tableName) + " (");
            var separator = string.Empty;

            foreach (System.Data.DataColumn c in table.Columns)
            {
                builder.AppendLine(separator + QuoteIdentifier(c.ColumnName) + " " + GetSqlType(c));
                // The separator is empty only for the first column, so commas appear between
                // columns and never after the last one.
                separator = " ,";
            }

            builder.AppendLine(")");

            return builder.ToString();
        }

        /// <summary>
        /// Converts .NET type into SQL type
        /// </summary>
        private static string GetSqlType(System.Data.DataColumn column)
        {
            // Byte arrays are capped at 255 and decimals at 4 places, so longer or more precise
            // data can fail the bulk copy or lose precision.
            var typeMap = new Dictionary<Type, string>
            {
                { typeof(string), "nvarchar(max)" },
                { typeof(char), "nchar(1)" },
                { typeof(float), "real" },
                { typeof(bool), "bit" },
                { typeof(short), "smallint" },
                { typeof(int), "int" },
                { typeof(long), "bigint" },
                { typeof(double), "float" },
                { typeof(decimal), "decimal(18,4)" },
                { typeof(byte), "tinyint" },
                { typeof(byte[]), "varbinary(255)" },
                { typeof(DateTime), "datetime" },
                { typeof(DateTimeOffset), "datetimeoffset" },
                { typeof(TimeSpan), "time" },
                { typeof(Guid), "uniqueidentifier" },
            };

            // Types missing from the map, such as uint or sbyte, get an empty string with no
            // nullability.
            if (!typeMap.TryGetValue(column.DataType, out var type))
            {
                return string.Empty;
            }

            // Nullability follows DataColumn.AllowDBNull for each column.
            var nullable = column.AllowDBNull ? "NULL" : "NOT NULL";

            return type + " " + nullable;
        }

        /// <summary>
        /// Returns the name and numeric xtype of each column of the named table; for an unknown
        /// table the subquery finds no id and the list comes back empty.
        /// </summary>
        public async Task<List<WebReportFieldsDto>> GetFieldsAsync(
            string key,
            CancellationToken ct = default)
        {
            await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);

            await connection.OpenAsync(ct);

            // Only the name and numeric xtype are read; FieldType follows from the xtype.
            await using var command = new SqlCommand("SELECT name, xtype FROM dbo.syscolumns WHERE (id = (SELECT id FROM dbo.sysobjects WHERE name=@TableName))", connection);

            command.Parameters.AddWithValue("@TableName", key);

            await using var reader = await command.ExecuteReaderAsync(ct);

            var fields = new List<WebReportFieldsDto>();

            while (await reader.ReadAsync(ct))
            {
                fields.Add(new WebReportFieldsDto
                {
                    FieldName = reader["name"].ToString(),
                    FieldXType = Convert.ToInt32(reader["xtype"]),
                });
            }

            return fields;
        }

        /// <summary>
        /// Returns the distinct values of one column as strings. The sort uses the default string
        /// comparer, so numbers sort as text and "10" comes before "9".
        /// </summary>
        public async Task<List<string>> GetFieldValuesAsync(
            string key,
            string fieldName,
            CancellationToken ct = default)
        {
            await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);

            await connection.OpenAsync(ct);

            await using var command = new SqlCommand("SELECT DISTINCT " + QuoteIdentifier(fieldName) + " FROM " + QuoteIdentifier(key), connection);

            await using var reader = await command.ExecuteReaderAsync(ct);

            var list = new List<string>();
            
            // An empty table returns before the column type is inspected, so date helper values
            // are added only when the column has at least one row.
            if (!reader.HasRows) 
              return list;

            var columnType = reader.GetFieldType(0);

            if (columnType == typeof(DateTime))
            {
                // The helper's date values are added ahead of the data but are sorted along with
                // everything else at the end.
                list.AddRange(_dateFilterHelper.GetDateFilterValues());
            }

            while (await reader.ReadAsync(ct))
            {
                var value = reader.GetValue(0);
                // Decimals and doubles are written as invariant doubles, so a stored 12.5000 comes
                // back as "12.5".
                if (columnType == typeof(decimal) || columnType == typeof(Double))
                {
                    list.Add(Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    list.Add(value.ToString());
                }
            }

            return list.OrderBy(p => p).ToList();
        }

        /// <summary>
        /// Does nothing when the table is absent. When it exists, the DROP and commit run in one
        /// transaction, and any failure is rolled back and rethrown to the caller.
        /// </summary>
        public async Task RemoveAsync(
            string key,
            CancellationToken ct = default)
        {
            ct.ThrowIfCancellationRequested();

            await using var connection = new SqlConnection(_navConfig.SnapshotDatabaseConnectionString);

            await connection.OpenAsync(ct);

            var transaction = await connection.BeginTransactionAsync(ct);

            try
            {
                if (await IsTableExistsAsync(key, (SqlTransaction)transaction))
                {
                    try
                    {
                        var builder = new StringBuilder();

                        // This second check runs in the same transaction and so gives the same
                        // answer as the outer one.
                        if (await IsTableExistsAsync(key, (SqlTransaction)transaction))
                        {
                            builder.AppendLine("DROP TABLE " + QuoteIdentifier(key) + ";");
                        }

                        var command = transaction.Connection.CreateCommand();

                        command.CommandText = builder.ToString();
                        command.Transaction = transaction;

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
            finally
            {
                await transaction.DisposeAsync();
            }
        }
    }
}
