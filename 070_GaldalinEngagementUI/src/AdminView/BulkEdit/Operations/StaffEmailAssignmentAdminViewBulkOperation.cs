using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CsvHelper;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.UI.AdminView.BulkEdit.Operations.CsvModels;
using Galdalin.Engagement.UI.Helpers;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
    /// <summary>
    /// Sets staff company e-mail addresses from a CSV file of logins and work e-mails (its source is not in the tree;
    /// it follows ClientIdAndNameUpdateAdminViewBulkOperation and the LoginAndEmail file model): rows whose login
    /// names no staff member are skipped; the tally of updated and skipped staff is shown at the end.
    /// </summary>
    public class StaffEmailAssignmentAdminViewBulkOperation : IAdminViewBulkOperation
    {
        private readonly IContext _context;
        private readonly IMessageHelper _messageHelper;

        public StaffEmailAssignmentAdminViewBulkOperation(IContext context, IMessageHelper messageHelper)
        {
            _context = context;
            _messageHelper = messageHelper;
        }

        public bool ExecuteBulkAction()
        {
            var rows = GetListFromFile();
            if (rows == null) return false;

            int updated = 0, skipped = 0;
            foreach (var row in rows)
            {
                var staff = string.IsNullOrWhiteSpace(row.WorkEmail) ? null : _context.GetStaffByUserId(row.Login);
                if (staff == null)
                {
                    skipped++;
                    continue;
                }
                _context.RequestSink.Handle(new UpdateStaffEmailRequest { StaffGuid = staff.StaffGuid, Email = row.WorkEmail.Trim() });
                updated++;
            }

            var msg = string.Format(Resources.BULK_EDIT_MSG_STAFF_COMPANY_EMAIL_SUCCESSFUL_TALLY, updated, rows.Count);
            if (skipped > 0) msg += Environment.NewLine + Resources.UPDATED_STAFF_COMPANY_EMAIL_REASON_SKIPPED;
            _messageHelper.Show(msg, Resources.UPDATED_STAFF_COMPANY_EMAIL_MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>The rows of the CSV file the user picks; null when the dialog is cancelled or the file cannot be read.</summary>
        private List<LoginAndEmail> GetListFromFile()
        {
            using (var openFileDialog = new OpenFileDialog { Filter = "csv files (*.csv)|*.csv", RestoreDirectory = true })
            {
                if (openFileDialog.ShowDialog() != DialogResult.OK) return null;
                try
                {
                    using (var reader = new CsvReader(File.OpenText(openFileDialog.FileName)))
                    {
                        reader.Configuration.Delimiter = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                        reader.Configuration.RegisterClassMap<LoginAndEmailObjectMap>();
                        reader.Configuration.HasHeaderRecord = true;
                        reader.Configuration.ShouldSkipRecord = record => record.All(string.IsNullOrEmpty);
                        return reader.GetRecords<LoginAndEmail>().ToList();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, @"File Formatting Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
        }
    }
}
