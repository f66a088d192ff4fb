/*
 * Lists the staff records that have no work email, for a "Missing work emails" export grid. It
 * overrides the same base hooks as the duplicate-email mode, but its filter is the opposite one
 * and it also leaves out four default staff records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
    public class MissingEmailGridPresenter : DefaultEmailGridPresenter
    {
        private const string MissingWorkEmailsMode = "Missing work emails";

        public MissingEmailGridPresenter(IStaffExportView view,
            Func<IContext> contextFactory, string generalMessageCaption) : base(view, contextFactory, generalMessageCaption)
        {
            Name = MissingWorkEmailsMode;
        }

        protected override List<IStaffEntity> GetStaff(IContext context)
        {
            context.DataContext.EagerLoadStaffRightsGroupAssignment();

            // These four default staff GUIDs are excluded along with built-in records, so they
            // never show up as missing an email.
            var defaultStaff = new List<StaffGuid>
            {
                Constants.DefaultMManagerStaffGuid,
                Constants.DefaultJPartnerStaffGuid,
                Constants.DefaultSSeniorStaffGuid,
                Constants.DefaultGStaffStaffGuid
            };

            // A null, empty or whitespace-only email counts as missing, which is the reverse of
            // the duplicate filter's blank check.
            return context.GetAllStaff()
                .Where(s => !s.IsBuiltIn &&
                            !defaultStaff.Contains(s.StaffGuid) &&
                            string.IsNullOrWhiteSpace(s.WorkEmail))
                .ToList();
        }

        public override string DefaultExportFileName()
        {
            var date = DateTime.Now;

            var current = date.ToString("yyyy-MM-dd");
            // The date comes from the local clock in yyyy-MM-dd form.
            return $"Missing Staff Work Email {current}.csv";
        }

        protected override void MessageGridResults(List<ExportStaffGridModel> gridModels)
        {
            // When rows are found, no message is shown.
            if (!gridModels.Any())
            {
                View.ShowMessage("There are no staff records with missing work emails", GeneralMessageCaption,
                    MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
        }
    }
}
