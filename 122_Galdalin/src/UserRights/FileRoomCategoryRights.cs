/*
 * Wraps a FileRoom-category UserCategoryRights and maps three file room operations onto bits 0x1,
 * 0x2 and 0x4 of that category's word through the Staff-named rights. The constructor validates
 * the category and requires exactly three entries, the size of the builder's FileRoom list.
 */
using System;

namespace UserRights
{
    public class FileRoomCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public FileRoomCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.FileRoom)
            {
                throw new ArgumentException("wrong category");
            }
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 3)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

        /// <summary>
        /// Each getter throws if its value is missing from the wrapped entries.
        /// </summary>
        public bool LfrBackup
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate); }
        }
        public bool LfrRestore
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify); }
        }
        public bool LfrSharing
        {
            get { return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete); }
        }
    }

}
