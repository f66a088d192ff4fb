/*
 * Imports client IDs from a CSV file. Rows are read into export models and split into valid and
 * invalid by a GUID and ID-length check, and the valid ones go as one bulk update through the data
 * context's request sink. The request object is both input and output: each step writes its counts
 * or row lists back onto it. The steps must therefore run in Handle's order, because the admin log
 * reads counts set by the earlier steps. The staff GUID and the central flag come from the static
 * DataMigrationSession.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.BL.Features.DataMigration.ClientExport;
using Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.DataMigration.ImportData
{
    internal class ImportClientDataRequestHandler : IRequestHandler<ImportClientDataRequest>
    {
        private readonly IActivityLogger _activityLogger;
        private readonly IContext _context;

        public ImportClientDataRequestHandler(IContext context, IActivityLogger activityLogger)
        {
            _context = context;
            _activityLogger = activityLogger;
        }

        /// <summary>
        /// A null or wrongly typed request does nothing and still reports success. Exceptions from
        /// opening the file or from the bulk update are not caught here, so any counts not yet
        /// written stay unset.
        /// </summary>
        public RequestResult Handle(ImportClientDataRequest request)
        {
            if (request == null) return RequestResult.Success;

            var records = ReadCsvFile(request);

            var validRecords = ValidCsvRecords(request, records);

            UpdateClient(request, validRecords);

            AppendAdminLog(request);

            return RequestResult.Success;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ImportClientDataRequest);
        }

        private List<BulkUpdateClientIdData> ValidCsvRecords(ImportClientDataRequest request, List<ExportClientCsvModel> records)
        {
            request.Progress?.Report("Creating batch change request ...");

            // A record is valid only with a non-empty Id and a ClientId of at most 12 characters.
            // For example, a 13-character ClientId lands in the invalid list even when its Id is
            // set.
            var valid = records.Where(r => r.Id != Guid.Empty && r.ClientId.Length <= 12).Select(r => new BulkUpdateClientIdData {ClientGuid = r.Id, ClientId = r.ClientId, RowNumber = r.RowNumber}).ToList();

            request.ValidCsvRecordCount = valid.Count;

            // This predicate is the exact complement of the one above, so each read record falls
            // in exactly one of the two groups. The list is replaced here, not added to.
            request.InvalidRowNumbers = records.Where(r => r.Id == Guid.Empty || r.ClientId.Length > 12).Select(r => r.RowNumber).ToList();

            return valid;
        }

        private List<ExportClientCsvModel> ReadCsvFile(ImportClientDataRequest request)
        {
            request.Progress?.Report("Reading records from csv file ...");

            var records = RecordsFromCsv(request);

            // This counts only rows that were not skipped and converted to a record, not physical
            // lines in the file.
            request.RecordCountFromCsv = records.Count;

            return records;
        }

        private void AppendAdminLog(ImportClientDataRequest request)
        {
            // Outside a central session nothing is logged, although the counts have already been
            // written to the request.
            if (!DataMigrationSession.IsCentral) return;

            // Not Imported lumps invalid and failed rows together: 10 rows read, 8 valid and 7
            // updated gives Not Imported 3.
            var detail = $"Count in file: {request.RecordCountFromCsv} " +
                         $"Valid in file: {request.ValidCsvRecordCount} " +
                         $"Imported: {request.UpdatedCount} " +
                         $"Not Imported: {request.RecordCountFromCsv - request.UpdatedCount}";

            _activityLogger.Log(DataMigrationSession.LoggedInStaff.StaffGuid, "Import Client IDs", detail, "");
        }

        private void UpdateClient(ImportClientDataRequest request, List<BulkUpdateClientIdData> validRecords)
        {
            // LastChangedBy is read from the session's logged-in staff, so the session must be set
            // before Handle runs. The caller's progress sink is also handed on to the bulk
            // request.
            var bulkUpdateRequest = new BulkUpdateClientIdDataRequest
                   {Requests = validRecords, LastChangedBy = DataMigrationSession.LoggedInStaff.StaffGuid, Progress = request.Progress};

            request.Progress?.Report("Processing ...");

            _context.DataContext.RequestSink.Handle(bulkUpdateRequest);

            // The results are read back from the bulk request after the sink has handled it, so
            // they are whatever the sink wrote there.
            request.UpdatedCount = bulkUpdateRequest.UpdatedCount;
            request.FailedRowNumbers = bulkUpdateRequest.FailedRowNumbers;
        }

        private static List<ExportClientCsvModel> RecordsFromCsv(ImportClientDataRequest request)
        {
            // The file is read completely into the list before the using blocks dispose the reader
            // and the stream.
            using (var streamReader = new StreamReader(request.Path))
            using (var csvReader = new CsvReader(streamReader))
            {
                csvReader.Configuration.RegisterClassMap<ExportClientCsvModelMap>();

                csvReader.Configuration.HasHeaderRecord = true;
                // Header names are trimmed before they are matched against the class map, so a
                // header with surrounding spaces still matches its mapped name.
                csvReader.Configuration.PrepareHeaderForMatch = header => header.Trim();
                csvReader.Configuration.TrimOptions = CsvHelper.Configuration.TrimOptions.Trim;
                // Rows that fail to convert are dropped silently by the empty callbacks below, so
                // they never reach RecordCountFromCsv or InvalidRowNumbers.
                // CsvHelper 2.x's IgnoreReadingExceptions: ReadingExceptionOccurred below ignores them.
                // Blank lines are skipped and not counted as records.
                csvReader.Configuration.ShouldSkipRecord = record => record.All(string.IsNullOrEmpty);
                csvReader.Configuration.AllowComments = false;
                // CsvHelper 2.x's WillThrowOnMissingField: MissingFieldFound throws by default.
                csvReader.Configuration.BadDataFound = s => { };
                csvReader.Configuration.ReadingExceptionOccurred = exception => { };

                var rows = new List<ExportClientCsvModel>();

                // CsvHelper 7 reads the header record only when asked (2.x's first Read did it).
                if (csvReader.Read())
                    csvReader.ReadHeader();
                while (csvReader.Read())
                {
                    var record = csvReader.GetRecord<ExportClientCsvModel>();
                    if (record != null) rows.Add(record);
                }

                return rows;
            }
        }
    }
}
