/*
 * Imports staff work email addresses from a CSV file. Rows are read into ExportStaffCsvModel
 * records and kept only when the id is not empty and the email validation request accepts the
 * email. The kept rows go as one bulk update request through the data context's request sink. Each
 * stage writes its counts or row numbers back onto the incoming request, which is how the caller
 * learns the outcome. The stages must run in this order, because the admin log entry is written
 * last and reads every count set before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using Galdalin.CommonLibrary.Data.Sql;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.BL.Features.DataMigration.StaffExport;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.DataMigration.ImportData
{
    public class ImportStaffDataRequestHandler : IRequestHandler<ImportStaffDataRequest>
    {
        private readonly IActivityLogger _activityLogger;
        private readonly IContext _context;

        public ImportStaffDataRequestHandler(IContext context, IActivityLogger activityLogger)
        {
            _context = context;
            _activityLogger = activityLogger;
        }

        [Log]
        public RequestResult Handle(ImportStaffDataRequest request)
        {
            // A null request fails without touching the file, and so does a request of any other
            // type passed through the object overload.
            if (request == null) return RequestResult.Failure;

            var records = ReadCsvFile(request);
            var validRecords =  ValidCsvRecords(request, records);
            UpdateStaff(request, validRecords);
            AppendAdminLog(request);

            // Invalid and failed rows are reported by the counts and row lists on the request.
            return RequestResult.Success;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ImportStaffDataRequest);
        }

        private void UpdateStaff(ImportStaffDataRequest request, List<BulkUpdateStaffEmailData> validRecords)
        {
            // DataMigrationSession.LoggedInStaff must be set before the import runs, since its
            // StaffGuid becomes LastChangedBy. The progress sink is passed on so the bulk update
            // can report its own steps.
            var req = new BulkUpdateStaffEmailDataRequest
            {
                Requests = validRecords,
                LastChangedBy = DataMigrationSession.LoggedInStaff.StaffGuid,
                Progress = request.Progress
            };

            request.Progress?.Report("Processing ...");
            _context.DataContext.RequestSink.Handle(req);
            // Results are copied only after the sink has handled the bulk request.
            // FailedRowNumbers is replaced by the bulk request's list rather than merged into the
            // list from the constructor.
            request.UpdatedCount = req.UpdatedCount;
            request.FailedRowNumbers = req.FailedRowNumbers;
        }

        private void AppendAdminLog(ImportStaffDataRequest request)
        {
            // When the data context is not central, the import still runs but leaves no admin log
            // entry.
            if (!DataContext.SingletonIsCentral) return;

            // Not Imported counts invalid and failed rows together: 100 rows in the file, 95 valid
            // and 90 updated gives Not Imported 10.
            var detail = $"Count in file: {request.RecordCountFromCsv} Valid in file: {request.ValidCsvRecordCount} Imported: {request.UpdatedCount} Not Imported: {request.RecordCountFromCsv - request.UpdatedCount}";

            _activityLogger.Log(
                DataMigrationSession.LoggedInStaff.StaffGuid,
                "Import Staff Work Email",
                detail,
                ""
            );
        }

        private List<BulkUpdateStaffEmailData> ValidCsvRecords(ImportStaffDataRequest request, List<ExportStaffCsvModel> records)
        {
            request.Progress?.Report("Creating batch change request ...");

            // This query and the invalid-row query below test opposite conditions. A record with
            // an empty id is rejected before its email is checked.
            var validRecords = records.Where(r => Guid.Empty != r.Id && IsEmailValid(r.WorkEmail))
                .Select(r => new BulkUpdateStaffEmailData { StaffGuid = r.Id, Email = r.WorkEmail, RowNumber = r.RowNumber }).ToList();

            request.ValidCsvRecordCount = validRecords.Count;
            request.InvalidRowNumbers = records
                .Where(r => Guid.Empty == r.Id || !IsEmailValid(r.WorkEmail)).Select(r => r.RowNumber).ToList();

            return validRecords;
        }

        private static List<ExportStaffCsvModel> ReadCsvFile(ImportStaffDataRequest request)
        {
            request.Progress?.Report("Reading records from csv file ...");
            var records = RecordsFromCsv(request);

            // The count covers data rows after the header and any skipped rows, not the file's
            // line count.
            request.RecordCountFromCsv = records.Count;
            return records;
        }

        private static List<ExportStaffCsvModel> RecordsFromCsv(ImportStaffDataRequest request)
        {
            // The StreamReader throws when the path does not exist, and that exception leaves
            // Handle before any count is set.
            using (var fileReader = new StreamReader(request.Path))
            {
                using (var csvReader = new CsvReader(fileReader))
                {
                    csvReader.Configuration.RegisterClassMap<ExportStaffCsvModelMap>();
                    csvReader.Configuration.HasHeaderRecord = true;
                    // Header names are trimmed before they are matched against the class map, so a
                    // header with surrounding spaces still matches.
                    csvReader.Configuration.PrepareHeaderForMatch = header => header.Trim();
                    // Field values are trimmed as well, so an email padded with spaces is
                    // validated and stored without the spaces.
                    csvReader.Configuration.TrimOptions = CsvHelper.Configuration.TrimOptions.Trim;
                    // With reading exceptions ignored and both callbacks empty, malformed rows are
                    // dropped silently, so the file count excludes them.
                    // CsvHelper 2.x's IgnoreReadingExceptions: ReadingExceptionOccurred below ignores them.
                    // Blank lines are skipped and never reach the file count or the row lists.
                    csvReader.Configuration.ShouldSkipRecord = record => record.All(string.IsNullOrEmpty);
                    // With comments turned off, a line that starts with the comment character is
                    // read as data.
                    csvReader.Configuration.AllowComments = false;
                    // CsvHelper 2.x's WillThrowOnMissingField: MissingFieldFound throws by default.
                    csvReader.Configuration.BadDataFound = s =>
                    {

                    };
                    csvReader.Configuration.ReadingExceptionOccurred = exception =>
                    {

                    };

                    var records = new List<ExportStaffCsvModel>();
                    // CsvHelper 7 reads the header record only when asked (2.x's first Read did it).
                    if (csvReader.Read())
                        csvReader.ReadHeader();
                    while (csvReader.Read())
                    {
                        records.Add(csvReader.GetRecord<ExportStaffCsvModel>());
                    }

                    return records;
                }
            }
        }

        private bool IsEmailValid(string email)
        {
            // A null or empty email is rejected without a request. Any other email goes to
            // whichever handler _context.RequestSink routes StaffEmailValidateRequest to, and that
            // handler sets Isvalid. This is a different sink from the DataContext sink used for
            // the bulk update.
            if (string.IsNullOrEmpty(email)) return false;
            var request = new StaffEmailValidateRequest { StaffEmailAddress = email };
            _context.RequestSink.Handle(request);
            return request.Isvalid;
        }
    }
}
