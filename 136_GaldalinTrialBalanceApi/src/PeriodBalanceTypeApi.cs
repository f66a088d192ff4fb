/*
 * Exposes the trial balance's columns to callers as period balance types. GetAll and Get both run
 * inside the injected invoker and open a trial balance context and an engagement context. They
 * load the trial balance by guid and refuse to read unless its data model exists and the caller's
 * staff is assigned. The protected virtual Translate turns each column entity into a
 * PeriodBalanceTypeDto, so a subclass can change the mapping for both methods at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Engagement = Galdalin.Engagement;
using Galdalin.TrialBalance.Api.Properties;

namespace Galdalin.TrialBalance.Api
{
    public class PeriodBalanceTypeApi : IPeriodBalanceTypeApi
    {
        private readonly IApiInvoker _apiInvoker;

        public PeriodBalanceTypeApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Overridable so a subclass can provide another IContext. GetAll and Get reach the context
        /// only through here.
        /// </summary>
        protected virtual IContext GetContextInstance()
        {
            return Context.Instance;
        }

        public List<PeriodBalanceTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = GetContextInstance())
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity tbEntity = context.GetTrialBalance(tbGuid);

                        // Checks the loaded entity's data model. The missing-trial-balance error
                        // is raised here, before any access check.
                        if (tbEntity.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(tbEntity, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // Deferred projection. ToList runs Translate while both contexts remain
                        // open.
                        IEnumerable<PeriodBalanceTypeDto> dto = (from column in tbEntity.Columns select Translate(column));

                        return dto.ToList();
                    }
                }
            });
        }

        public PeriodBalanceTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, short id)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = GetContextInstance())
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity tbEntity = context.GetTrialBalance(tbGuid);

                        if (tbEntity.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(tbEntity, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // The short id is compared with each column's Id. The first match is
                        // returned, and no match raises ArgumentException.
                        IColumnEntity columnEntity = tbEntity.Columns.FirstOrDefault(cl => cl.Id == id);

                        if (columnEntity == null)
                        {
                            throw new ArgumentException("The requested Period Balance Type does not exist", "columnEntity");
                        }

                        return Translate(columnEntity);
                    }
                }
            });
        }

        protected virtual PeriodBalanceTypeDto Translate(IColumnEntity columnEntity)
        {
            // A null column throws ArgumentNullException rather than producing an empty DTO.
            if (columnEntity == null)
            {
                throw new ArgumentNullException("columnEntity", "Column does not exist");
            }

            // BalanceTypeIntId is narrowed to short from the balance type's id. SumOfBetweenId and
            // AndId take the linked column's Id, or -1 when that link is null. For example, a
            // column with no SumOfBetween and an And column of Id 4 gives SumOfBetweenId -1 and
            // AndId 4.
            return new PeriodBalanceTypeDto
            {
                Id = columnEntity.Id,
                ReferencedId = columnEntity.ReferencedId,
                BalanceTypeIntId = (short)columnEntity.BalanceType.BalanceTypeIntId,
                PriorPeriodNumber = columnEntity.PriorPeriodNumber,
                Description = columnEntity.Description,
                Abbreviation = columnEntity.Abbreviation,
                Formula = columnEntity.Formula,
                IsCalculated = columnEntity.IsCalculated,
                VarianceType = columnEntity.VarianceType,
                SumOfBetweenId = columnEntity.SumOfBetween?.Id ?? -1,
                AndId = columnEntity.And?.Id ?? -1
            };
        }
    }
}
