/*
 * Exposes the fifteen rights of the Binder category as named boolean properties over a
 * UserCategoryRights built by RightsBuilder. The constructor checks the category and the entry
 * count once. After that, each getter asks IsAllowed for one right, which scans the stored entries
 * and throws if that right's value is absent.
 */
using System;

namespace UserRights
{
    public class BinderCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public BinderCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            // Rejecting every other category keeps these getters from reading entries decoded from
            // another category's word.
            if (categoryRights.Id != FunctionalRightCategory.Binder)
            {
                throw new ArgumentException("wrong category");
            }
            // Fifteen matches the builder's Binder list. A list of that size holding different
            // rights still passes here, but then a getter throws on first use.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 15)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

        /// <summary>
        /// The first nine properties read bits 0x001 through 0x100 through the Staff-named rights,
        /// because IsAllowed compares only the numeric value; Finalize, for example, tests 0x10.
        /// </summary>
        public bool Create
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }
        public bool Modify
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify); }
        }
        public bool Delete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }
        public bool RollForward
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd); }
        }
        public bool Finalize
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate); }
        }

        public bool Unfinalize
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify); }
        }

        public bool TemplateCreate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete); }
        }

        public bool Synchronize
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd); }
        }

        public bool Package
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate); }
        }
        public bool ReceivePackage
        {
            // The Binder-named rights that follow read bits 0x400 through 0x8000 of the same word.
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderReceivePackage); }
        }
        public bool Backup
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderBackup); }
        }
        public bool Restore
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderRestore); }
        }
        public bool OverrideDCD
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderOverrideDCD); }
        }
        public bool OverrideBRP
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderOverrideBRP); }
        }
        public bool Pdf
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderPDF); }
        }
    }

}
