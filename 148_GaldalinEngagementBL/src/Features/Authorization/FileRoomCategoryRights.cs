/*
 * Wraps the FileRoom category's rights and exposes them as three named flags. The constructor
 * accepts only a FileRoom category holding exactly three rights, and each flag asks the wrapped
 * category whether one fixed right is allowed.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class FileRoomCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public FileRoomCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException($"{nameof(categoryRights)}");
            }
            if (categoryRights.Id != FunctionalRightCategory.FileRoom)
            {
                throw new ArgumentException("wrong category");
            }
            // The count must equal exactly three, so a category with four rights is rejected just
            // like one with two.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 3)
            {
                throw new ArgumentException("not enough rights");
            }

            _categoryRights = categoryRights;
        }

        /// <summary>
        /// Each flag maps to one shared right value: LfrBackup reads StaffClassCreate, LfrRestore
        /// reads StaffClassModify and LfrSharing reads StaffClassDelete.
        /// </summary>
        public bool LfrBackup => _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate);
        public bool LfrRestore => _categoryRights.IsAllowed(FunctionalRights.StaffClassModify);
        public bool LfrSharing => _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete);
    }
}
