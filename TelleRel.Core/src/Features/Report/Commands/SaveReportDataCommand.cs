/*
 * Saves a web report's data sent as columns plus rows. A DataTable is built with one typed column
 * per column description, and each row is filled by matching its property names to column names.
 * The table is stored as the report's snapshot, and the report's DataUpdateDate is set and
 * committed. Every failure comes back as an ErrorResult instead of an exception, which
 * UpdateReportDataCommand relies on to record a faulted status.
 */
using MediatR;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using TelleRel.Core.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Core.Features.Report.Commands
{
    public class SaveReportDataCommand : IRequest<Result<bool>>
    {
        /// <summary>
        /// ReportId is never read from JSON, so the caller must set it before sending the command.
        /// </summary>
        [JsonIgnore]
        public int ReportId { get; set; }
        public List<WebReportColumnItemDto> Columns { get; set; }
        /// <summary>
        /// Each row's property names must match the names in Columns. A row may leave columns out;
        /// those cells keep the DataTable default.
        /// </summary>
        public List<ExpandoObject> Data { get; set; }

        public class SaveReportDataCommandHandler : IRequestHandler<SaveReportDataCommand, Result<bool>>
        {
            private readonly IUnitOfWork _uow;
            private readonly ISnapshotService _snapshotService;
            private readonly INavLocalizer _localizer;

            public SaveReportDataCommandHandler(IUnitOfWork uow, ISnapshotService snapshotService, INavLocalizer localizer)
            {
                _uow = uow;
                _snapshotService = snapshotService;
                _localizer = localizer;
            }

            public async Task<Result<bool>> Handle(SaveReportDataCommand request, CancellationToken cancellationToken)
            {
                try
                {
                    var report = await _uow.WebReports.FindByIdAsync(request.ReportId);
                    var datatable = new DataTable();

                    if (report == null)
                    {
                        throw new AppException(string.Format(_localizer["WebReport.NotFound"], request.ReportId));
                    }

                    foreach (var column in request.Columns)
                    {
                        // Column types come from GetColumnType, which maps the type names in the
                        // request to .NET types.
                        datatable.Columns.Add(new DataColumn(column.Name, GetColumnType(column.Type)));
                    }

                    // The cast works because ExpandoObject implements IDictionary<string, object>,
                    // giving access to each row's names and values.
                    foreach (IDictionary<string, object> row in request.Data)
                    {
                        var dataRow = datatable.NewRow();

                        // Keys and Values are read at the same index, so each value stays paired
                        // with its key. A key with no matching column makes Columns[key] null, and
                        // the handler then ends in the catch with an ErrorResult.
                        for (int i = 0; i < row.Keys.Count; i++)
                        {
                            string key = row.Keys.ElementAt(i);
                            object value = row.Values.ElementAt(i);

                            if (datatable.Columns[key].DataType == typeof(DateTime))
                            {
                                // Date strings are expected as month, day and four-digit year
                                // separated by dots, read with the invariant culture. A value that
                                // does not match is assigned as it is, leaving the DataTable to
                                // convert it or throw.
                                dataRow[row.Keys.ElementAt(i)] = DateTime.TryParseExact(value?.ToString(), "MM.dd.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : (value ?? DBNull.Value);
                            }
                            else
                            {
                                // Null becomes DBNull.Value, because a DataRow cell cannot hold a
                                // C# null.
                                dataRow[key] = value ?? DBNull.Value;
                            }
                        }

                        datatable.Rows.Add(dataRow);
                    }

                    // The whole table is stored under the report's snapshot key, replacing any
                    // earlier data for that report.
                    var result = await _snapshotService.SetAsync(string.Format("LMN_SNAPSHOT_{0}", report.Id), datatable, cancellationToken);
                    if (!result.Succeeded)
                    {
                        throw new AppException(result.Message);
                    }

                    // DataUpdateDate changes only after the snapshot was stored successfully.
                    report.DataUpdateDate = DateTime.Now;
                    await _uow.WebReports.UpdateAsync(report);

                    _uow.Commit();
                    return new SuccessResult<bool>(true);
                }
                catch (Exception e)
                {
                    // Any exception, including a missing report or a failed snapshot, becomes an
                    // ErrorResult carrying its message.
                    return new ErrorResult<bool>(e.Message);
                }
            }

            /// <summary>
            /// Float maps to double and Decimal to decimal. A type name that is not a known
            /// ReportColumnType yields null.
            /// </summary>
            private static Type GetColumnType(string columnType)
            {
                return columnType.ToEnum<ReportColumnType>(ReportColumnType.UnDefine) switch
                {
                    ReportColumnType.String => typeof(string),
                    ReportColumnType.Boolean => typeof(bool),
                    ReportColumnType.Int => typeof(int),
                    ReportColumnType.Float => typeof(double),
                    ReportColumnType.Decimal => typeof(decimal),
                    ReportColumnType.DateTime => typeof(DateTime),
                    _ => null,
                };
            }
        }
    }
}
