/*
 * Turns the Note category's decoded rights into nine named booleans. Construction is validated
 * once: for null, for the Note category and for exactly nine entries. After that, each getter is a
 * single IsAllowed lookup by numeric value, so a getter throws only if its bit is missing from the
 * wrapped list.
 */
using System;

namespace UserRights
{
    public class NoteCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public NoteCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.Note)
            {
                throw new ArgumentException("wrong category");
            }
            // Nine equals the size of the builder's Note list, which covers bits 0x001 through
            // 0x100 in order.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 9)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

        public bool Create
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }
        /// <summary>
        /// Delete reads bit 0x02 and Print reads bit 0x04, following the order of the builder's
        /// Note list.
        /// </summary>
        public bool Delete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify); }
        }
        public bool Print
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }
        public bool ClearOther
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd); }
        }
        public bool Clear
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate); }
        }
        public bool DeleteOwn
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify); }
        }
        public bool DeleteClearOthers
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete); }
        }
        public bool DeleteUnclearedOthers
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd); }
        }
        /// <summary>
        /// KCDiagDelete reads bit 0x100, the highest bit decoded in this category's word.
        /// </summary>
        public bool KCDiagDelete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate); }
        }
    }

}
