/*
 * Lists the staff records whose work email is shared with at least one other record, for a
 * "Duplicate work emails" export grid. The class overrides base presenter hooks to supply the
 * staff list, the default export file name and the message shown when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
    public class DuplicateEmailGridPresenter : DefaultEmailGridPresenter
    {
        private const string DuplicateWorkEmailsMode = "Duplicate work emails";

        public DuplicateEmailGridPresenter(IStaffExportView view,
            Func<IContext> contextFactory, string generalMessageCaption) : base(view, contextFactory, generalMessageCaption)
        {
            Name = DuplicateWorkEmailsMode;
        }

        protected override List<IStaffEntity> GetStaff(IContext context)
        {
            context.DataContext.EagerLoadStaffRightsGroupAssignment();

            return context.GetAllStaff()
                .Where(s => !s.IsBuiltIn && !string.IsNullOrWhiteSpace(s.WorkEmail)) 
                .GroupBy(s => s.WorkEmail.ToLowerInvariant())
                .Where(g => g.Count() > 1)
                .SelectMany(g => (IEnumerable<IStaffEntity>)g)
                .ToList();
        }

        public override string DefaultExportFileName()
        {
            var date = DateTime.Now;

            // Uses the local clock, so the file name changes at local midnight.
            var current = date.ToString("yyyy-MM-dd");
            return $"Duplicate Staff Work Email {current}.csv";
        }


        protected override void MessageGridResults(List<ExportStaffGridModel> gridModels)
        {
            // A message is shown only when the list is empty.
            if (!gridModels.Any())
            {
                View.ShowMessage("There are no staff records with duplicate work emails", GeneralMessageCaption,
                    MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
        }
    }
}
