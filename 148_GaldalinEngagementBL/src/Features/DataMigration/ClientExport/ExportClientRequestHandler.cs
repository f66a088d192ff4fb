using CsvHelper;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System.IO;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.DataMigration.ClientExport
{
    /// <summary>
    /// Represents a handler for the ExportClientRequest
    /// </summary>
    public class ExportClientRequestHandler : IRequestHandler<ExportClientRequest>
    {
        /// <summary>
        /// Handles the request to export client
        /// </summary>
        /// <param name="request">The request to handle.</param>
        public RequestResult Handle(ExportClientRequest request)
        {
            //Validates
            if (request == null)
            {
                // A null request has no message list to add to, so it fails without a message.
                return RequestResult.Failure;
            }

            if (string.IsNullOrWhiteSpace(request.FilePath))
            {
                request.ResultMessages.Add("Missing file path");
                return RequestResult.Failure;
            }

            // Both checks run before the file is opened, so a rejected request never creates or
            // truncates the target file.
            if (request.Models == null || !request.Models.Any())
            {
                request.ResultMessages.Add("Nothing to export");
                return RequestResult.Failure;
            }

            // The writer opens with append set to false, so an existing file at the path is
            // overwritten.
            using (var streamWriter = this.GetStreamWriter(request))
            using (var csvWriter = new CsvWriter(streamWriter))
            {
                // The map must be registered before the header is written; otherwise the header
                // uses property names instead of the mapped names and order.
                csvWriter.Configuration.RegisterClassMap<ExportClientCsvModelMap>();
                csvWriter.Configuration.HasHeaderRecord = true;
                // CsvHelper 2.x's TrimHeaders/TrimFields acted only on reading; CsvHelper 7 has no writer counterpart.

                // The header is written once, ahead of all records.
                csvWriter.WriteHeader(typeof(ExportClientCsvModel));
                // CsvHelper 7 ends a record only at NextRecord (2.x ended each header and record itself).
                csvWriter.NextRecord();
                foreach (var clientCsvModel in request.Models)
                {
                    csvWriter.WriteRecord(clientCsvModel);
                    csvWriter.NextRecord();
                }
                // Pushes buffered text to the file before the writers are disposed.
                streamWriter.Flush();
            }

            return RequestResult.Success;
        }

        /// <summary>
        /// Handles the request to export client
        /// </summary>
        /// <param name="request">The request to handle.</param>
        /// <returns>The result of handling the request.</returns>
        public RequestResult Handle(object request)
        {
            // An object of any other type becomes null and fails with no message.
            return Handle(request as ExportClientRequest);
        }

        /// <summary>
		///  Gets the StreamWriter using the File Path on the request
		/// </summary>
        protected virtual StreamWriter GetStreamWriter(ExportClientRequest request)
        {
            //Use StreamWriter to Export CSV
            return new StreamWriter(request.FilePath ?? "", false);
        }
    }
}
