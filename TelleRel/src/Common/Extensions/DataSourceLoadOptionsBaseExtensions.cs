/*
 * Converts DevExtreme grid load options into the report layer's sort and filter DTOs.
 * GetColumnOrders copies each sort entry's selector and direction, keeping their order.
 * GetReportFilter first maps each top-level condition to an operand name and its values. It then
 * checks every mapped filter against the given column list: on a numeric column, a text or
 * equality filter becomes an equality match, or, if its value is not a number, every filter on
 * that field is removed. Both methods return an empty list when the options, or the part of them
 * they read, are null.
 */
using DevExtreme.AspNet.Data;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using NavSmartLib.Shared.Models.NavTemplates;

namespace TelleRel.Common.Extensions
{
    public static class DataSourceLoadOptionsBaseExtensions
    {
        public static List<ColumnOrderByDto> GetColumnOrders(this DataSourceLoadOptionsBase options)
        {
            // A null options object or a null Sort gives an empty list rather than null, so
            // callers can always iterate the result.
            if (options == null || options.Sort == null) return new List<ColumnOrderByDto>();
            var sort = new List<ColumnOrderByDto>();
            foreach (var item in options.Sort)
            {
                sort.Add(new ColumnOrderByDto() { FieldName = item.Selector, Desc = item.Desc });
            }
            return sort;
        }

        public static List<WebReportFilterDto> GetReportFilter(this DataSourceLoadOptionsBase options, List<NavTableColumn> columns)
        {
            if (options == null || options.Filter == null) return new List<WebReportFilterDto>();
            var result = new List<WebReportFilterDto>(options.Filter.Count);
            for (int i = 0; i < options.Filter.Count; i++)
            {
                // Only elements whose runtime type is exactly List<object> count as conditions;
                // connector strings such as "and", and any other element types, are skipped.
                if (options.Filter[i].GetType() != typeof(List<System.Object>)) continue;
                WebReportFilterDto item = new WebReportFilterDto();
                List<object> condition = (List<object>)options.Filter[i];
                // A condition is read by position: the field name at index 0, the operator at
                // index 1 and the value at index 2.
                item.FieldName = condition[0].ToString();
                string operand = condition[1]?.ToString();
                if (operand == "=")
                {
                    item.OperandName = FilterOperandType.EqualsTo.ToString();
                    item.FirstValue = condition[2]?.ToString();
                }
                else if (operand == "<")
                {
                    item.OperandName = FilterOperandType.LessThan.ToString();
                    item.FirstValue = condition[2].ToString();
                }
                else if (operand == "<=")
                {
                    item.OperandName = FilterOperandType.LessOrEqualthan.ToString();
                    item.FirstValue = condition[2].ToString();
                }
                else if (operand == ">")
                {
                    item.OperandName = FilterOperandType.GreaterThan.ToString();
                    item.FirstValue = condition[2].ToString();
                }
                else if (operand == ">=")
                {
                    item.OperandName = FilterOperandType.GreaterOrEqualthan.ToString();
                    item.FirstValue = condition[2].ToString();
                }
                else if (operand == "between")
                {
                    // Between takes its lower bound from index 2 and its upper bound from index 4.
                    item.OperandName = FilterOperandType.Between.ToString();
                    item.FirstValue = condition[2].ToString();
                    item.SecondValue = condition[4].ToString();
                }
                else if (operand == "contains")
                {
                    // Contains, startswith and endswith all become Like, with the wildcard around,
                    // after or before the value; for example "ab" with contains gives "%ab%", and
                    // a null value gives "%%".
                    item.OperandName = FilterOperandType.Like.ToString();
                    item.FirstValue = "%" + condition[2]?.ToString() + "%";
                }
                else if (operand == "notcontains")
                {
                    item.OperandName = FilterOperandType.NotLike.ToString();
                    item.FirstValue = "%" + condition[2]?.ToString() + "%";
                }
                else if (operand == "startswith")
                {
                    item.OperandName = FilterOperandType.Like.ToString();
                    item.FirstValue = condition[2]?.ToString() + "%";
                }
                else if (operand == "endswith")
                {
                    item.OperandName = FilterOperandType.Like.ToString();
                    item.FirstValue = "%" + condition[2]?.ToString();
                }

                // Operators not handled above leave OperandName unset, so that condition is
                // dropped here.
                if (!string.IsNullOrEmpty(item.OperandName)) result.Add(item);
            }

            List<string> removedFilters = new List<string>(result.Count());
            foreach (var item in result)
            {
                // First throws if no column has the filter's field name, so every filtered field
                // must appear in columns; FieldType is resolved by name with Type.GetType.
                var fieldTypeName = columns.First(x => x.FieldName == item.FieldName).FieldType;
                Type columnType = Type.GetType(fieldTypeName);
                // Text operators make no sense on numeric columns: a value that parses as a number
                // becomes an equality match with the % signs removed, and one that does not parse
                // drops the filter; so does an equality value that does not parse. Range operators
                // keep their bounds.
                if (columnType.IsNumeric() && (item.OperandName == FilterOperandType.Like.ToString() || item.OperandName == FilterOperandType.NotLike.ToString() || item.OperandName == FilterOperandType.EqualsTo.ToString()))
                {
                    // Worked example: contains "12" was stored as "%12%", becomes "12", parses,
                    // and turns into EqualsTo "12"; contains "ab" fails to parse.
                    string value = item.FirstValue?.Replace("%", "");
                    if (!double.TryParse(value, out double parsed))
                    {
                        // Only the field name is recorded, so the final Where removes every
                        // condition on that field, including range conditions that were kept
                        // unchanged.
                        removedFilters.Add(item.FieldName);
                        continue;
                    }
                    else
                    {
                        item.OperandName = FilterOperandType.EqualsTo.ToString();
                        item.FirstValue = value;
                    }
                }
            }

            return result.Where(x => !removedFilters.Any(y => y == x.FieldName)).ToList();

        }
    }
}
