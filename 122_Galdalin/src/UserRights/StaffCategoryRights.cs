/*
 * Gives typed access to the Staff category as nine booleans over a UserCategoryRights that
 * RightsBuilder decodes from the first four bytes of a group's data. The constructor checks for
 * null, for the Staff category and for exactly nine entries. Each property then passes the Staff
 * right of the same name to IsAllowed, which returns that entry's Allowed flag or throws if the
 * entry is absent.
 */
using System;

namespace UserRights
{
    public class StaffCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public StaffCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.Staff)
            {
                throw new ArgumentException("wrong category");
            }
            // Nine matches the builder's Staff list, one right per bit from 0x001 to 0x100.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 9)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }
        public bool ClassCreate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }
        public bool ClassModify
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify); }
        }
        public bool ClassDelete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }
        public bool ClassAdd
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd); }
        }
        public bool MemberCreate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate); }
        }
        public bool MemberModify
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify); }
        }
        public bool MemberDelete
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete); }
        }
        public bool MemberAdd
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd); }
        }
        /// <summary>
        /// CfrCreate reads bit 0x100, the ninth and highest bit decoded for Staff.
        /// </summary>
        public bool CfrCreate
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate); }
        }
    }
}
