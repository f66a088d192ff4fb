/*
 * Exposes a trial balance's fund types as FundTypeDto objects through ApiInvoker, with a trial
 * balance license required. Each read checks that the trial balance exists and that the calling
 * staff member is assigned to it before translating. FundTypeDto carries the fund type's index,
 * character id range and sequence, but its equality and hashing use only the id and the
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.Engagement.BL.Entities.Enums;

using DataContext = Galdalin.Engagement.Data.DataContext;

namespace Galdalin.TrialBalance.Api
{
	internal class FundTypeApi : IFundTypeApi
	{
		readonly IApiInvoker _apiInvoker;

		public FundTypeApi(IApiInvoker apiInvoker)
		{
			_apiInvoker = apiInvoker;
		}

		public List<FundTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var context = Galdalin.TrialBalance.BL.Context.Instance)
				using (var engagementContext = Galdalin.Engagement.BL.Context.Instance)
				{
					
					var tbEntity = context.GetTrialBalance(tbGuid);
					// Existence is judged by whether DataModel is null, and a missing trial
					// balance is reported as ArgumentOutOfRangeException on tbGuid.
					if (tbEntity.DataModel == null)
					{
						throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
					}

					var userAccessRights = new UserAccessRightsForApis(tbEntity, apiContext, engagementContext);
					if (!userAccessRights.IsStaffAssigned)
					{
						throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);
					}
					
					// The list keeps the order of the FundTypes collection, since no sorting by
					// Sequence is applied here.
					return context.GetTrialBalance(tbGuid).FundTypes.Select(Translate).ToList();
				}
			},
			requireLicense: true);
		}

		public FundTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid,int fundTypeIntId)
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

					// Looked up by FundTypeIntId. No match gives null from FirstOrDefault, which
					// leads to an ArgumentException.
					var fundTypeEntity = context.GetTrialBalance(tbGuid).FundTypes
						.FirstOrDefault(f => f.FundTypeIntId == fundTypeIntId);

					if (fundTypeEntity == null)
						throw new ArgumentException("The requested Fund Type does not exist", "fundTypeEntity");

					return Translate(fundTypeEntity);

				}
			},
			requireLicense: true);
		}

		/// <summary>
		/// Copies the entity's character id range into FundCharIDRangeStart and FundCharIDRangeEnd.
		/// Only a null entity is rejected.
		/// </summary>
		FundTypeDto Translate(IFundTypeEntity entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity", "FundType does not exist");            

			return new FundTypeDto
			{
				FundTypeIntId = entity.FundTypeIntId,
				Description = entity.Description,
				FundTypeIndex = entity.FundTypeIndex,
				FundCharIDRangeStart = entity.FundCharIdRangeStart,
				FundCharIDRangeEnd = entity.FundCharIdRangeEnd,
				Sequence = entity.Sequence
			};
		}
	}


	public class FundTypeDto
	{
		public int FundTypeIntId { get; set; }
		public string FundTypeIndex { get; set; }
		public string Description { get; set; }
		public string FundCharIDRangeStart { get; set; }
		public string FundCharIDRangeEnd { get; set; }
		public int Sequence { get; set; }

		public override bool Equals(object obj)
		{
			// Equal when the runtime types match, FundTypeIntId matches and CompareTo on
			// Description returns 0. Index, range and sequence are ignored.
			if (obj == null || !this.GetType().Equals(obj.GetType())) return false;

			var fundTypeObj = obj as FundTypeDto;

			if (FundTypeIntId == fundTypeObj.FundTypeIntId && Description.CompareTo(fundTypeObj.Description) == 0)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// Shift binds tighter than XOR, so this is (FundTypeIntId << 2) ^ Description.Length.
			// For example, id 3 with "Endowment" (9 characters) gives 12 ^ 9 = 5.
			return (FundTypeIntId << 2 ^ Description.Length).GetHashCode();
		}
	}
}
