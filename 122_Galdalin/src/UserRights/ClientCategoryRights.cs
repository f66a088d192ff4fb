/*
 * Wraps a Client-category UserCategoryRights and reports three permissions as booleans, each
 * answered by IsAllowed on the wrapped instance. The constructor fails fast on null, on another
 * category, or on any entry count other than three.
 */
using System;

namespace UserRights
{
    public class ClientCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        public ClientCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            }
            if (categoryRights.Id != FunctionalRightCategory.Client)
            {
                throw new ArgumentException("wrong category");
            }
            // Three is the size of the builder's Client list, which holds bits 0x1, 0x2 and 0x4.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 3)
            {
                throw new ArgumentException("not enough rights");
            }
            _categoryRights = categoryRights;
        }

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
    }

}
