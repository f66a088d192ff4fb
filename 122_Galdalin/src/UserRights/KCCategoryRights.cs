/*
 * Presents the seven rights of the KC category as booleans read from a UserCategoryRights. The
 * constructor checks for null, for the KC category and for an entry count of seven. Each getter
 * then calls IsAllowed with a Staff-named right, which is matched by number against the entries
 * RightsBuilder decoded.
 */
using System;

namespace UserRights
{
    public class KCCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public KCCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.KC)
            {
                throw new ArgumentException("wrong category");
            }
            // Seven matches the builder's KC list, which holds bits 0x01 through 0x40 in turn.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 7)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

        public bool ContentAddRemove
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }
        public bool ContentRelease
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify); }
        }
        public bool ContentInsert
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }
        public bool KeepPSSignoff
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd); }
        }
        public bool AcceptRejectContent
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate); }
        }
        public bool OverrideResponses
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify); }
        }
        /// <summary>
        /// Reads bit 0x40, the last entry of the builder's KC list. Asking the wrapped instance for
        /// any value outside 0x01–0x40 throws.
        /// </summary>
        public bool DeleteUPSSignoff
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete); }
        }
    }

}
