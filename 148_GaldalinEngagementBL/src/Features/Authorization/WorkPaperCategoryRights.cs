/*
 * Wraps one user's rights for the WP functional category and exposes each work-paper permission as
 * a read-only boolean. The constructor checks the wrapped rights once. Every property then passes
 * a single FunctionalRights value to IsAllowed on them, so nothing is cached or computed here.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class WorkPaperCategoryRights
    {
        /// <summary>
        /// Set only in the constructor and never null after it, so the getters below need no null
        /// checks.
        /// </summary>
        private readonly UserCategoryRights _categoryRights;

        public WorkPaperCategoryRights(UserCategoryRights categoryRights)
        {
            // The checks run in a fixed order, which decides the exception a caller sees: null
            // first, then the category, then the size of the rights list.
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }

            // Only rights for the WP category are accepted; rights for any other category are
            // rejected even when they hold 24 entries.
            if (categoryRights.Id != FunctionalRightCategory.WP)
            {
                throw new ArgumentException("wrong category");
            }

            // The count must be exactly 24. A list of 23 or 25 entries, or a null list, is
            // rejected with the same message.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 24)
            {
                throw new ArgumentException("not enough rights");
            }

            _categoryRights = categoryRights;
        }

        /// <summary>
        /// Each getter asks the wrapped rights again on every read, so its value is whatever
        /// IsAllowed reports at that moment for the given constant.
        /// </summary>
        public bool Create
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }

        public bool Delete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }

        public bool ChangeStatus
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd); }
        }

        public bool ExportTb
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate); }
        }

        public bool SetRFOptions
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify); }
        }

        public bool EmptyTrash
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete); }
        }

        public bool Lock
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd); }
        }

        public bool Publish
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate); }
        }

        public bool CreateTemplate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderBackup); }
        }

        public bool Print
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderRestore); }
        }

        public bool TabCreate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderOverrideDCD); }
        }

        public bool TabModify
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderOverrideBRP); }
        }

        public bool TabDelete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderPDF); }
        }

        public bool Assign
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderAssignUnassignStaff); }
        }

        public bool CreateTBTemplate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderCannotUseEO); }
        }

        /// <summary>
        /// As with every getter here, the result comes only from IsAllowed. This class combines no
        /// rights, so holding CreateTB does not grant Create here.
        /// </summary>
        public bool CreateTB
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPCreateTB); }
        }

        public bool Move
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPMove); }
        }

        public bool Unlock
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPUnlock); }
        }

        public bool Freeze
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPFreeze); }
        }

        public bool Unfreeze
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPUnfreeze); }
        }

        public bool EmptyAllWpsInTrash
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPEmptyAllWPsInTrash); }
        }

        public bool DeleteAfterDCD
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPDeleteAfterDCD); }
        }

        public bool KTAccecptRejectChange
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPKTAcceptRejectChange); }
        }

        /// <summary>
        /// A new permission needs its own property with its FunctionalRights value. The 24-entry
        /// check in the constructor still governs how many rights the wrapped object must hold.
        /// </summary>
        public bool KTKeepAnswerComment
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPKTKeepAnswerComment); }
        }
    }
}
