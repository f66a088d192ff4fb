/*
 * Wraps the WP category's decoded rights and exposes twenty-four named booleans. Construction
 * checks for null, for the WP category and for the entry count. Each getter then passes one
 * FunctionalRights value to IsAllowed, which matches by number. Staff- and Binder-named values
 * therefore read the low sixteen bits of the WP word, and WP-named values read bits 0x10000
 * through 0x2000000.
 */
using System;


namespace UserRights
{
    public class WorkPaperCategoryRights 
    {
        private readonly UserCategoryRights _categoryRights;

        public WorkPaperCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.WP)
            {
                throw new ArgumentException("wrong category");
            }
            // Exactly twenty-four entries are required, matching the builder's WP list. That list
            // skips 0x02, which is no WP right.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 24)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

        /// <summary>
        /// Create reads bit 0x01 and Delete reads bit 0x04. Passing StaffClassModify (0x02) to the
        /// wrapped instance would throw "right not found".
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
        /// <summary>
        /// SetRFOptions reads bit 0x20, EmptyTrash 0x40, Lock 0x80 and Publish 0x100.
        /// </summary>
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
            // 0x800; bit 0x400 is in the WP list but no property here reads it.
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderBackup); }
        }
        /// <summary>
        /// Print, TabCreate and TabModify read bits 0x1000, 0x2000 and 0x4000.
        /// </summary>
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
        /// <summary>
        /// TabDelete reads 0x8000, the same entry Assign reads, so the two always return the same
        /// value.
        /// </summary>
        public bool TabDelete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.BinderPDF); }
        }
        public bool Assign
        {
            // WPAssign is 0x8000, which the stored list holds as BinderPDF; lookup compares
            // numbers, so it finds that entry.
            get { return _categoryRights.IsAllowed(FunctionalRights.WPAssign); }
        }
        /// <summary>
        /// The WP-named rights from here on read bits 0x10000 through 0x2000000. Because the WP
        /// word starts at byte 16 of the group data, on a little-endian machine these bits sit in
        /// bytes 18 and 19.
        /// </summary>
        public bool CreateTBTemplate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPCreateTBTemplate); }
        }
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
        /// Reads 0x2000000, the highest bit decoded anywhere, so any bit above it in the WP word is
        /// ignored.
        /// </summary>
        public bool KTKeepAnswerComment
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.WPKTKeepAnswerComment); }
        }
    }

}
