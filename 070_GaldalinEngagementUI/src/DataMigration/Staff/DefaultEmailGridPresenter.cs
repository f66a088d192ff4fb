/*
 * Loads staff records through a short-lived context, shows them as grid rows in the export view,
 * and turns them into CSV rows for an export request. RefreshStaff fills the shared Staff list
 * that BuildExportStaffRequest later reads, so a refresh must come first or the export reports
 * nothing to export. The staff query, default file name and result message are empty hooks here
 * that subclasses override. With none overridden, the grid stays empty and export stays disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.DataMigration.StaffExport;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
    public class DefaultEmailGridPresenter : IStaffExportGridPresenter
    {
        #region Constant Members

        /// <summary>
        /// Boolean flags are written to the CSV as these words rather than as true or false.
        /// </summary>
        private const string TrueYes = "yes";
        private const string FalseNo = "no";

        #endregion
        
        #region Public Constant Members

        public const string DefaultName = "Default";

        #endregion

        public DefaultEmailGridPresenter(
            IStaffExportView view, 
            Func<IContext> contextFactory,
            string generalMessageCaption)
        {
            View = view;
            ContextFactory = contextFactory;
            GeneralMessageCaption = generalMessageCaption;            
        }

        #region DefaultEmailGridPresenter Members

        protected readonly Func<IContext> ContextFactory;
        protected readonly string GeneralMessageCaption;
        protected readonly IStaffExportView View;

        /// <summary>
        /// Staff starts as an empty list, and RefreshStaff replaces a null query result with an
        /// empty one, so a refresh never leaves it null for the count and enumeration below.
        /// </summary>
        private List<IStaffEntity> _staff = new List<IStaffEntity>();
        public List<IStaffEntity> Staff
        {
            get { return _staff; }
            protected set { _staff = value; }
        }

        private string _name = DefaultName;
        public string Name
        {
            get { return _name; }
            protected set { _name = value; }
        }

        public virtual string DefaultExportFileName()
        {
            return string.Empty;
        }

        public virtual void RefreshStaff()
        {
            View.ShowWaitCursor();
            try
            {
                var gridModels = new List<ExportStaffGridModel>();
                // Pushing an empty list first clears the previous rows and disables export while
                // the new query runs.
                ApplyToView(gridModels);

                // The context is disposed when the using block ends, so the grid rows, which read
                // the related department, position and group names, are built while it is still
                // open.
                using (var context = ContextFactory())
                {
                    Staff = GetStaff(context) ?? new List<IStaffEntity>();
                    gridModels = StaffToGridModels(Staff);
                }

                ApplyToView(gridModels);
                // The cursor is reset before the result message appears, and the finally block
                // hides it again if loading throws.
                View.HideWaitCursor();

                MessageGridResults(gridModels);
            }
            finally
            {
                View.HideWaitCursor();
            }
        }

        public virtual ExportStaffRequest BuildExportStaffRequest()
        {
            // A null return means no request: either nothing is loaded or the user gave no file
            // path, and the caller must skip the export in both cases.
            if (Staff.Count < 1)
            {
                View.ShowMessage("Nothing to export", GeneralMessageCaption, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                return null;
            }

            var filePath = View.GetExportFilePath(DefaultExportFileName());
            if (string.IsNullOrEmpty(filePath))
                return null;

            View.ShowWaitCursor();

            var exportRequest = new ExportStaffRequest
            {
                FilePath = filePath,
                Models = StaffToCsvModels()
            };

            View.HideWaitCursor();

            return exportRequest;
        }

        protected virtual List<IStaffEntity> GetStaff(IContext context)
        {
            return new List<IStaffEntity>();
        }

        protected List<ExportStaffGridModel> StaffToGridModels(List<IStaffEntity> staff)
        {
            return staff
                .Select(s => new ExportStaffGridModel
                {
                    Active = s.Active,
                    Deleted = s.Deleted,

                    FirstName = s.FirstName,
                    LastName = s.LastName,
                    MiddleName = s.MiddleName,
                    Initials = s.Initials,

                    Department = s.Department?.Name,
                    Position = s.Position?.Name,
                    StaffGroup = s.StaffGroup?.Name,

                    Login = s.Login,
                    WorkEmail = s.WorkEmail
                })
                .ToList();
        }

        protected List<ExportStaffCsvModel> StaffToCsvModels()
        {
            // Reads the Staff list stored by the last refresh. Each entity's StaffGuid is cast to
            // Guid for the Id column, and Active and Deleted become yes or no.
            return Staff
                .Select(s => new ExportStaffCsvModel
                {
                    Id = (Guid)s.StaffGuid,
                    Login = s.Login,
                    WorkEmail = s.WorkEmail,

                    LastName = s.LastName,
                    FirstName = s.FirstName,
                    MiddleName = s.MiddleName,
                    Initials = s.Initials,

                    Department = s.Department?.Name,
                    Position = s.Position?.Name,
                    StaffGroup = s.StaffGroup?.Name,

                    Active = s.Active ? TrueYes : FalseNo,
                    Deleted = s.Deleted ? TrueYes : FalseNo
                })
                .ToList();
        }

        protected void ApplyToView(List<ExportStaffGridModel> gridModels)
        {
            if (gridModels == null)
                gridModels = new List<ExportStaffGridModel>();

            View.SetStaff(gridModels);

            // Export is enabled only when at least one row is shown. A null or empty list gives
            // zero rows and disables it.
            if (gridModels.Any())
                View.EnableExport();
            else
                View.DisableExport();
        }

        protected virtual void MessageGridResults(List<ExportStaffGridModel> gridModels)
        {
        }

        #endregion
    }
}
