/*
 * Runs an admin bulk update of client ids and names from a CSV file the user picks. After a Yes
 * confirmation, ExecuteBulkAction reads rows through GetListFromFile and drops rows whose guid
 * matches no client in the context. It turns the remaining rows into one batched request via
 * Transfer and passes it to the context's request sink. It then reads each client again and counts
 * it as updated only if its LastChangedDate is at or after a time captured before the batch.
 * AdminActivityLog is shared state, set in ExecuteBulkAction and again in GetListFromFile, and
 * used by both GetListFromFile and LogActivity.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.ConfigSection;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.UI.AdminView.BulkEdit.Operations.CsvModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL.ConfigSection.WindsorInstallers;
using Galdalin.Engagement.Infrastructure;
using System.IO;
using Galdalin.Engagement.BL.Features.ClientId;
using Galdalin.Engagement.UI.Helpers;

// ReSharper disable LocalizableElement

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
    public class ClientIdAndNameUpdateAdminViewBulkOperation : IAdminViewBulkOperation
    {
        private readonly IContext _context;
        private readonly IMessageHelper _messageHelper;
        private IActivityLogger AdminActivityLog { set; get; }

        public ClientIdAndNameUpdateAdminViewBulkOperation(IContext context, IMessageHelper messageHelper)
        {
            _context = context;
            _messageHelper = messageHelper;
        }

        public bool ExecuteBulkAction()
        {
            // Created before the dialogs so LogActivity has a logger even when the user cancels
            // the file dialog.
            AdminActivityLog = new AdminActivityLog();
            var answer = MessageBox.Show(Resources.UPDATE_CLIENT_ID_NAME_INFORMATION_MSG, Resources.UPDATED_CLIENT_ID_NAME_MSG_TITLE,
                MessageBoxButtons.YesNo, MessageBoxIcon.Information);

            if (answer != DialogResult.Yes) return false;
            // Captured before the file is read and the request is sent, so any change the batch
            // makes is stamped at or after it; the success check below relies on this.
            var updateDate = DateTime.UtcNow;
            var successFulCount = 0;
            var skippedCount = 0;
            var inValidClientCount = 0;

            var request = new BulkUpdateClientIdNameRequest();
            // Returns an empty list when the dialog is cancelled or the file fails to read; the
            // flow still continues, sending a request with no entries and reporting zero and zero.
            var clientIdAndNames = GetListFromFile();
            var yetToBeUpdatedClients = new List<CsvModels.ClientIdAndName>();
            foreach (var item in clientIdAndNames)
            {
                var client = _context.GetClient(item.ClientGuid);
                // A row whose guid parses but matches no client is counted as invalid; it is later
                // reported together with the skipped rows.
                if (client == null)
                {
                    inValidClientCount++;
                    continue;
                }

                yetToBeUpdatedClients.Add(item);
            }

            clientIdAndNames.Clear();
            // Transfer only receives guid strings that already passed Guid.TryParse in
            // GetListFromFile.
            request.Requests.AddRange(yetToBeUpdatedClients.Select(item => Transfer(item)));
            _context.RequestSink.Handle(request);

            foreach (var item in yetToBeUpdatedClients)
            {
                var updatedGuid = _context.GetClient(item.ClientGuid);
                // Example: with updateDate 10:00:00, a client stamped 10:00:02 counts as updated,
                // while a client the batch left unchanged keeps its older date and is counted as
                // skipped.
                if (updatedGuid != null && (updatedGuid.LastChangedDate >= updateDate))
                {
                    successFulCount++;
                    continue;
                }

                skippedCount++;    
            }

            // The second count merges unknown and unchanged clients; rows with an empty or
            // unparseable guid never reach either count.
            DisplaySuccessfulStats(successFulCount, inValidClientCount + skippedCount);

            return true;
        }

        /// <summary>
        /// Writes at most two entries, one for updated and one for not updated, and nothing when
        /// both counts are zero.
        /// </summary>
        public virtual void LogActivity(int updated, int notUpdated)
        {
            if (updated > 0)
            {
                var msg = string.Format("Bulk Client Id, Name: [{0} Successfully updated]", updated);
                AdminActivityLog.Log(LoggedInUserInfo.LoggedInUserStaffGuid, msg, "Success", "");
            }

            if (notUpdated > 0)
            {
                var msg = string.Format("Bulk Client Id, Name: [{0} Were not updated]", notUpdated);
                var reason = Resources.UPDATED_CLIENTS_REASON_SKIPPED_HAD_NO_CHANGES;

                AdminActivityLog.Log(LoggedInUserInfo.LoggedInUserStaffGuid, msg, "Skipped", reason);
            }
        }

        private List<CsvModels.ClientIdAndName> GetListFromFile()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "csv files (*.csv)|*.csv";
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Replaces the logger created in ExecuteBulkAction once a file has been
                    // chosen.
                    AdminActivityLog = new AdminActivityLog();

                    var filePath = openFileDialog.FileName;

                    try
                    {
                        using (var reader = new CsvReader(File.OpenText(filePath)))
                        {
                            // Set the csv file format
                            reader.Configuration.Delimiter = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                            // Uses the current culture's list separator as the delimiter, so a
                            // file saved with commas will not split correctly where the separator
                            // is a semicolon.
                            reader.Configuration.RegisterClassMap<ClientIdAndNameObjectMap>();
                            reader.Configuration.HasHeaderRecord = true;
                            // Header names are lowercased before they are matched against
                            // ClientIdAndNameObjectMap.
                            reader.Configuration.PrepareHeaderForMatch = header => header.ToLowerInvariant();
                            // A missing column throws; the catch below shows the message, and the
                            // method returns an empty list.
                            reader.Configuration.MissingFieldFound = (headerNames, index, context) => throw new CsvHelper.MissingFieldException(context, "Field '" + string.Join("' or '", headerNames ?? new string[0]) + "' does not exist in the CSV file.");
                            // Rows whose fields are all null or empty, such as blank trailing
                            // lines, are skipped rather than turned into records.
                            reader.Configuration.ShouldSkipRecord = record => record.All(string.IsNullOrEmpty);

                            // ToList reads every row while the reader is still open, so parse
                            // errors surface inside the try.
                            var records = reader.GetRecords<CsvModels.ClientIdAndName>().ToList();

                            // Rows with an empty guid are logged here as skipped with their own
                            // reason; the TryParse filter below also removes them.
                            var requireIdNotFoundCount = records.FindAll(r => string.IsNullOrEmpty(r.ClientGuid)).Count();

                            if (requireIdNotFoundCount > 0)
                            {
                                var msg = string.Format("Bulk Client Id, Name: [{0} Clients were not updated]", requireIdNotFoundCount);
                                var reason = Resources.UPDATED_CLIENTS_REASON_SKIPPED_NOT_IDENTIFIED_BY_GUID;

                                AdminActivityLog.Log(LoggedInUserInfo.LoggedInUserStaffGuid, msg, "Skipped", reason);
                            }
                        
                            // Rows with a non-empty guid that is not a valid guid are dropped here
                            // without being logged or counted.
                            var importList = records
                                                    .Where(r =>
                                                    {
                                                        Guid guid;
                                                        return Guid.TryParse(r.ClientGuid, out guid);
                                                    })
                                                    .ToList();

                            return importList;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or parsing the file ends here, and the method
                        // then returns an empty list.
                        MessageBox.Show(ex.Message, @"File Formatting Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            return new List<CsvModels.ClientIdAndName>();
        }

        private UpdateClientIdAndNameRequest Transfer(CsvModels.ClientIdAndName clientIdAndName)
        {
            try
            {
                var id = Guid.Parse(clientIdAndName.ClientGuid);
                return new UpdateClientIdAndNameRequest
                {
                    ClientGuid = id,
                    ClientId = clientIdAndName.Id,
                    ClientName = clientIdAndName.Name,
                    ClientName2 = clientIdAndName.Name2,
                    EntityTypeName = clientIdAndName.EntityTypeName,
                    LastChangedBy = LoggedInUserInfo.LoggedInUserStaffGuid,
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Update Client ID and Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rethrows after showing the error, which aborts ExecuteBulkAction before the
                // request is handled.
                throw;
            }
        }

        private void DisplaySuccessfulStats(int successFulCount, int skippedCount)
        {
            LogActivity(successFulCount, skippedCount);

            // Fills the tally template with the verbs "update" and "updated", then the updated
            // count and the not-updated count.
            var msg = string.Format(Resources.BULK_EDIT_MSG_CLIENT_ID_NAME_SUCCESSFUL_TALLY, "update", "updated", successFulCount, skippedCount);
            _messageHelper.Show(msg, Resources.UPDATED_CLIENT_ID_NAME_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
