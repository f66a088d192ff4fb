/*
 * Exposes a trial balance's fund sub types as FundSubTypeDto objects, running each read through
 * ApiInvoker with a trial balance license required. Each read first rejects an unknown trial
 * balance, then rejects a staff member not assigned to it, and only then translates entities.
 * FundSubTypeDto carries the sub type's index, description, fund type, fund range and sequence.
 * Its ToString joins the index and the description.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Enums;

using DataContext = Galdalin.Engagement.Data.DataContext;

namespace Galdalin.TrialBalance.Api
{
	internal class FundSubTypeApi : IFundSubTypeApi
	{
		readonly IApiInvoker _apiInvoker;

		public FundSubTypeApi(IApiInvoker apiInvoker)
		{
			_apiInvoker = apiInvoker;
		}

		public List<FundSubTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var context = Galdalin.TrialBalance.BL.Context.Instance)
				using (var engagementContext = Galdalin.Engagement.BL.Context.Instance)
				{
					var tbEntity = context.GetTrialBalance(tbGuid);
					// A null DataModel marks a trial balance that does not exist. It is reported
					// before any access check runs.
					if (tbEntity.DataModel == null)
					{
						throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
					}

					var userAccessRights = new UserAccessRightsForApis(tbEntity, apiContext, engagementContext);					
					if (!userAccessRights.IsStaffAssigned)
					{
						throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);
					}

					// Translate throws on a null entry, so one null in FundSubTypes would abort
					// the whole list.
					return tbEntity.FundSubTypes.Select(Translate).ToList();
				}
			},
			requireLicense: true);
		}

		public FundSubTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid,int fundSubTypeIntId)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var context = Galdalin.TrialBalance.BL.Context.Instance)
				using (var engagementContext = Galdalin.Engagement.BL.Context.Instance)
				{
					var tbEntity = context.GetTrialBalance(tbGuid);
					if (tbEntity.DataModel == null)
					{
						throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
					}

					var userAccessRights = new UserAccessRightsForApis(tbEntity, apiContext, engagementContext);					
					if (!userAccessRights.IsStaffAssigned)
					{
						throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);
					}

					// Matched by FundSubTypeIntId. When nothing matches, the ArgumentException
					// names fundSubTypeEntity as its parameter.
					var fundSubTypeEntity = tbEntity.FundSubTypes.FirstOrDefault(f => f.FundSubTypeIntId == fundSubTypeIntId);

					if (fundSubTypeEntity == null)
						throw new ArgumentException("The requested Fund Sub Type does not exist", "fundSubTypeEntity");

					return Translate(fundSubTypeEntity);
				}
			},
			requireLicense: true);
		}
		
		/// <summary>
		/// Copies the fields one to one. Unlike the fund translation, the fund type id is read
		/// straight from FundType with no -1 fallback.
		/// </summary>
		FundSubTypeDto Translate(IFundSubTypeEntity entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity", "FundSubType does not exist");

			return new FundSubTypeDto
			{
				FundSubTypeIntId = entity.FundSubTypeIntId,
				FundSubTypeIndex = entity.FundSubTypeIndex,
				Description = entity.Description,
				FundTypeIntId = entity.FundType.FundTypeIntId,
				FundRangeStart = entity.FundRangeStart,
				FundRangeEnd = entity.FundRangeEnd,
				Sequence = entity.Sequence
			};
		}
	}


	public class FundSubTypeDto
	{
		public int FundSubTypeIntId { get; set; }
		public string FundSubTypeIndex { get; set; }
		public string Description { get; set; }
		public int FundTypeIntId { get; set; }
		public string FundRangeStart { get; set; }
		public string FundRangeEnd { get; set; }
		public int Sequence { get; set; }

		public override bool Equals(object obj)
		{
			// Equality needs the same runtime type and matching FundSubTypeIntId and
			// FundTypeIntId, plus a Description for which culture-sensitive string.CompareTo
			// returns 0. Index, range and sequence are ignored.
			if (obj == null || !this.GetType().Equals(obj.GetType())) return false;

			var fsubTypeObj = obj as FundSubTypeDto;

			if (FundSubTypeIntId == fsubTypeObj.FundSubTypeIntId && FundTypeIntId == fsubTypeObj.FundTypeIntId &&
						Description.CompareTo(fsubTypeObj.Description) == 0)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// Combines the two ids and the description length with XOR. For example, ids 4 and 2
			// with "Restricted" (10 characters) give 4 ^ 2 ^ 10 = 12.
			return (FundSubTypeIntId ^ FundTypeIntId ^ Description.Length).GetHashCode();
		}

		public override string ToString()
		{
			// Concatenation treats a null index as empty, and Trim then drops the leftover leading
			// space. For example, index "A" with description "Grants" gives "A Grants", while no
			// index gives "Grants".
			return ((FundSubTypeIndex + " " + Description)).Trim();
		}
	}
}
