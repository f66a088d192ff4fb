/*
 * Wraps the sign-off category's UserCategoryRights and exposes named boolean properties, each
 * answered by a single IsAllowed lookup. The constructor accepts only a non-null sign-off category
 * with exactly four rights, the same count RightsBuilder lists for that category. After
 * construction the wrapped object is only read.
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
    public class SignOffCategoryRights
    {
        private readonly UserCategoryRights _categoryRights;

        /// <summary>
        /// The checks run in order: null, then category, then count. Each failure is traced and
        /// rethrown to the caller.
        /// </summary>
        public SignOffCategoryRights(UserCategoryRights categoryRights)
        {
            try
            {
                if(categoryRights == null)
                {
                    throw new ArgumentNullException("categoryRights");
                }

                if(categoryRights.Id != FunctionalRightCategory.SignOff)
                {
                    throw new ArgumentException("wrong category");
                }

                // The count must be exactly four, not at least four, so a list with more rights is
                // also rejected despite the message.
                if(categoryRights.Rights == null || categoryRights.Rights.Count != 4)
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
        /// IsAllowed throws, rather than returning false, when no right with the requested id is in
        /// the wrapped list. This getter and the three below it trace that exception and rethrow
        /// it.
        /// </summary>
        public bool Preparer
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

        public bool Reviewer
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

        public bool ChangePassword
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

        public bool AdjustWPSignoffDates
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

    }
}
