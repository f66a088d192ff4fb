/*
 * Presents the SignOff category's four decoded rights as booleans, each answered by one IsAllowed
 * lookup on the wrapped UserCategoryRights. The constructor rejects null, any other category, and
 * any entry count other than four.
 */
using System;

namespace UserRights
{
    public class SignOffCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public SignOffCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.SignOff)
            {
                throw new ArgumentException("wrong category");
            }
            // Four is the size of the builder's SignOff list, which holds bits 0x1, 0x2, 0x4 and
            // 0x8.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 4)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

        public bool Preparer
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }
        public bool Reviewer
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify); }
        }
        public bool ChangePassword
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }
        /// <summary>
        /// Reads bit 0x8, the last of the four entries; any higher bit in the SignOff word is never
        /// decoded.
        /// </summary>
        public bool AdjustWPSignoffDates
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd); }
        }
    }

}
