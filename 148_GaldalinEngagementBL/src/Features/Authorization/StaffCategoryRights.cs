/*
 * Wraps the Staff category's UserCategoryRights and exposes one boolean property per staff right,
 * covering class and member create, modify, delete and add, plus CFR creation. The constructor
 * checks the category and requires exactly nine rights, matching the nine bits RightsBuilder lists
 * for Staff. Each getter asks IsAllowed about one FunctionalRights value, which is matched against
 * the rights by numeric id. A getter therefore resolves only if its enum value equals one of the
 * wrapped ids.
 */
using Galdalin.Engagement.Infrastructure.DataContracts.Authorization;

using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    /// <summary>
    /// Specialized access to security rights inside category
    /// </summary>
    public class StaffCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        /// <summary>
        /// The checks run in order: null, then category, then count. The first failure is traced
        /// and rethrown to the caller.
        /// </summary>
        public StaffCategoryRights(UserCategoryRights categoryRights)
        {
            try
            {
                if(categoryRights == null)
                {
                    throw new ArgumentNullException("categoryRights");
                }

                if(categoryRights.Id != FunctionalRightCategory.Staff)
                {
                    throw new ArgumentException("wrong category");
                }

                // Reading Rights allocates a copy of the list, which is used here only for its
                // count. Exactly nine is required, so a longer list is also rejected.
                if(categoryRights.Rights == null || categoryRights.Rights.Count != 9)
                {
                    throw new ArgumentException("not enough rights");
                }

                _categoryRights = categoryRights;
            }
            catch(Exception e)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the Allowed flag of the right whose id equals the enum value. If no such right
        /// exists, IsAllowed throws and the getter traces and rethrows.
        /// </summary>
        public bool ClassCreate
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffClassCreate);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public bool ClassModify
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffClassModify);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public bool ClassDelete
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffClassDelete);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public bool ClassAdd
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffClassAdd);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Member rights are looked up exactly as class rights are; only the FunctionalRights value
        /// passed to IsAllowed differs.
        /// </summary>
        public bool MemberCreate
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffMemberCreate);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public bool MemberModify
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffMemberModify);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public bool MemberDelete
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffMemberDelete);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public bool MemberAdd
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffMemberAdd);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Like the other getters, this one throws instead of returning false when its id is
        /// missing from the wrapped list.
        /// </summary>
        public bool CfrCreate
        {
            get
            {
                try
                {
                    return _categoryRights.IsAllowed(FunctionalRights.StaffCFRCreate);
                }
                catch(Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

    }
}
