/*
 * Wraps the client category of a user's rights and exposes four of them as booleans. The
 * constructor rejects null input, rights from any other category, and any list that does not hold
 * exactly four entries. Each property then answers with one IsAllowed call on the stored object.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Aspects;
using Galdalin.CommonLibrary.Infrastructure.Diagnostics;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class ClientCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        [REException]
        public ClientCategoryRights(UserCategoryRights categoryRights)
        {
            if (categoryRights == null)
            {
                throw new ArgumentNullException("categoryRights");
            } // if
            // Rights from any category other than Client are rejected.
            if (categoryRights.Id != FunctionalRightCategory.Client)
            {
                throw new ArgumentException("wrong category");
            } // if
            // The count must be exactly 4, matching the four properties. A list of 3 or 5 entries
            // both throw, as does a null list.
            if (categoryRights.Rights == null || categoryRights.Rights.Count != 4)
            {
                throw new ArgumentException("not enough rights");
                
            } // if

            _categoryRights = categoryRights;
        } // ClientCategoryRights

        [REException]
        public bool Create
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate);
            } // get
        } // Create

        [REException]
        public bool Modify
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify);
            } // get
        } // Modify

        [REException]
        public bool Delete
        {
            get
            {
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete);
            } // get
        } // Delete

        [REException]
        public bool CannotAddToCfr
        {
            get
            {
                // The IsAllowed result is returned unchanged, so true means the right is set.
                return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd);
            } // get
        } // CannotAddToCfr
    } // class ClientCategoryRights
}
