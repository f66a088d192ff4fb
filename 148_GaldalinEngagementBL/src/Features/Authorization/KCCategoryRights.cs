/*
 * Wraps the KC category's rights and exposes seven named flags. The constructor accepts only a KC
 * category holding exactly seven rights, and each flag asks whether one fixed right is allowed.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class KCCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public KCCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException($"{nameof(categoryRights)}");
            }
            if (categoryRights.Id != FunctionalRightCategory.KC)
            {
                throw new ArgumentException("wrong category");
            }
            // Exactly seven rights are required; six or eight both throw.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 7)
            {
                throw new ArgumentException("not enough rights");
            }

            _categoryRights = categoryRights;
        }

        /// <summary>
        /// The flags follow the order of the shared right values: the three StaffClass rights
        /// (Create, Modify, Delete), then StaffClassAdd, then the StaffMember Create, Modify and
        /// Delete rights, ending with DeleteUPSSignoff on StaffMemberDelete.
        /// </summary>
        public bool ContentAddRemove => _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate);
        public bool ContentRelease => _categoryRights.IsAllowed(FunctionalRights.StaffClassModify);
        public bool ContentInsert => _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete);
        public bool KeepPSSignoff => _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd);
        public bool AcceptRejectContent => _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate);
        public bool OverrideResponses => _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify);
        public bool DeleteUPSSignoff => _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete);
    }
}
