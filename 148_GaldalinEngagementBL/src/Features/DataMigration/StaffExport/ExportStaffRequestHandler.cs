/*
 * Writes staff models to a CSV file: a header row first, then one record per model, laid out by
 * the registered class map. A missing path or an empty model list is reported as a message rather
 * than a failure. Every path returns Success, so callers must check ResultMessages to learn the
 * outcome.
 */
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using CsvHelper;

namespace Galdalin.Engagement.BL.Features.DataMigration.StaffExport
{
    public class ExportStaffRequestHandler : IRequestHandler<ExportStaffRequest>
    {
        public RequestResult Handle(ExportStaffRequest request)
        {
            if (request == null) return RequestResult.Success;

            if (string.IsNullOrWhiteSpace(request.FilePath))
            {
                request.ResultMessages.Add("Missing file path");
                return RequestResult.Success;
            }

            if (request.Models == null || !request.Models.Any())
            {
                request.ResultMessages.Add("Nothing to export");
                return RequestResult.Success;
            }

            // The file is opened only after both checks pass, so a rejected request never creates
            // or truncates a file.
            using (var streamWriter = GetStreamWriter(request))
            using (var csvWriter = new CsvWriter(streamWriter))
            {
                csvWriter.Configuration.RegisterClassMap<ExportStaffCsvModelMap>();

                csvWriter.Configuration.HasHeaderRecord = true;
                // CsvHelper 2.x's TrimHeaders/TrimFields acted only on reading; CsvHelper 7 has no writer counterpart.

                csvWriter.WriteHeader(typeof(ExportStaffCsvModel));
                // CsvHelper 7 ends a record only at NextRecord (2.x ended each header and record itself).
                csvWriter.NextRecord();

                foreach (var staff in request.Models)
                {
                    csvWriter.WriteRecord(staff);
                    csvWriter.NextRecord();
                }

                streamWriter.Flush();
            }

            // The message counts the models passed in, written after the writer has been flushed
            // and disposed.
            request.ResultMessages.Add($"{request.Models.Count()} staff exported.");

            return RequestResult.Success;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ExportStaffRequest);
        }

        /// <summary>
        /// Opens with append false, so an existing file at the path is overwritten. Because the
        /// method is virtual, a derived handler can supply a different writer.
        /// </summary>
        protected virtual StreamWriter GetStreamWriter(ExportStaffRequest request)
        {
            return new StreamWriter(request.FilePath ?? "", false);
        }
    }
}
