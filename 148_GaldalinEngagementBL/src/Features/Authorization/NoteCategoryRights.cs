/*
 * Wraps the Note category's rights and exposes nine named flags. The constructor accepts only a
 * Note category holding exactly nine rights. Each flag asks the wrapped category whether one fixed
 * shared right value is allowed.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class NoteCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public NoteCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException($"{nameof(categoryRights)}");
            }
            if (categoryRights.Id != FunctionalRightCategory.Note)
            {
                throw new ArgumentException("wrong category");
            }
            // The count must be exactly nine, so a Note category with any other number of rights
            // throws here.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 9)
            {
                throw new ArgumentException("not enough rights");
            }

            _categoryRights = categoryRights;
        }

        /// <summary>
        /// Create through ClearOther read the four StaffClass values (Create, Modify, Delete, Add),
        /// so Delete is allowed exactly when StaffClassModify is.
        /// </summary>
        public bool Create => _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate);
        public bool Delete => _categoryRights.IsAllowed(FunctionalRights.StaffClassModify);
        public bool Print => _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete);
        public bool ClearOther => _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd);
        /// <summary>
        /// Clear through DeleteUnclearedOthers read the four StaffMember values in the same order,
        /// and KCDiagDelete reads StaffCFRCreate, the ninth value.
        /// </summary>
        public bool Clear => _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate);
        public bool DeleteOwn => _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify);
        public bool DeleteClearOthers => _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete);
        public bool DeleteUnclearedOthers => _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd);
        public bool KCDiagDelete => _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate);
    }
}
