/*
 * Exposes a trial balance's funds as FundDto objects through ApiInvoker, which requires a valid
 * token and a trial balance license. Both reads open the trial balance and engagement contexts and
 * reject an unknown trial balance. They then check that the calling staff member is assigned to
 * it, and only after that translate the fund entities. FundDto compares and hashes by its integer
 * fields only.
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
	internal class FundApi : IFundApi
	{
		readonly IApiInvoker _apiInvoker;

		public FundApi(IApiInvoker apiInvoker)
		{
			_apiInvoker = apiInvoker;
		}

		public List<FundDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var context = Galdalin.TrialBalance.BL.Context.Instance)
				using (var engagementContext = Galdalin.Engagement.BL.Context.Instance)
				{
					// An unknown GUID shows up as a null DataModel on the returned entity and is
					// reported as ArgumentOutOfRangeException on tbGuid.
					var tbEntity = context.GetTrialBalance(tbGuid);
					if (tbEntity.DataModel == null)
					{
						throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
					}

					// Staff assignment is checked only after the trial balance is known to exist,
					// so an unknown GUID never reaches the access check.
					var userAccessRights = new UserAccessRightsForApis(tbEntity, apiContext, engagementContext);
					if (!userAccessRights.IsStaffAssigned)
					{
						throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);
					}

					return tbEntity.Funds.Select(Translate).ToList();
				}
			},
			requireLicense: true);
		}		

		public FundDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int fundIntId)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var context = Galdalin.TrialBalance.BL.Context.Instance)
				using (var engagementContext = Galdalin.Engagement.BL.Context.Instance)
				{
					var tbEntity = context.GetTrialBalance(tbGuid);
					if (context.GetTrialBalance(tbGuid).DataModel == null)
					{
						throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
					}

					var userAccessRights = new UserAccessRightsForApis(tbEntity, apiContext, engagementContext);
					if (!userAccessRights.IsStaffAssigned)
					{
						throw new UnauthorizedAccessException(Properties.Resource.StaffNotAssignedToBinder);
					}

					// Funds are matched by FundIntId. If none matches, FirstOrDefault gives null
					// and an ArgumentException is thrown before Translate is reached.
					var fundEntity = context.GetTrialBalance(tbGuid).Funds
						.FirstOrDefault(fund => fund.FundIntId == fundIntId);

					if (fundEntity == null)
						throw new ArgumentException("The requested Fund does not exist", "fundEntity");

					return Translate(fundEntity);
				}
			},
			requireLicense: true);
		}

		/// <summary>
		/// Maps one fund entity to a FundDto, with a missing sub type becoming -1. For example, a
		/// fund of type 2 with no sub type yields FundTypeIntID 2 and FundSubTypeIntID -1.
		/// </summary>
		FundDto Translate(IFundEntity entity)
		{
		    if (entity == null)
			    throw new ArgumentNullException("entity", "Fund does not exist");
            
			return new FundDto
			{
				FundIntId = entity.FundIntId,
				FundCharId = entity.FundCharId,
				FundSubTypeIntID = entity.FundSubType?.FundSubTypeIntId ?? -1,
				FundTypeIntID = entity.FundType.FundTypeIntId,
				Description = entity.Description,
                Sequence = entity.Sequence
			};
		}
	}

	public class FundDto
	{
		public int FundIntId { get; set; }
		public string FundCharId { get; set; }
		public string Description { get; set; }
		public int FundSubTypeIntID { get; set; }
		public int FundTypeIntID { get; set; }
		public int Sequence { get; set; }

		/// <summary>
		/// Two FundDtos are equal when they have the same runtime type and matching FundIntId,
		/// FundSubTypeIntID, FundTypeIntID and Sequence. FundCharId and Description are not
		/// compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !this.GetType().Equals(obj.GetType())) return false;

			var fundObj = obj as FundDto;
			
			if (FundIntId == fundObj.FundIntId && FundSubTypeIntID == fundObj.FundSubTypeIntID && 
						FundTypeIntID == fundObj.FundTypeIntID && Sequence == fundObj.Sequence)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// XOR of the four compared fields gives equal objects equal hashes. For example, 3,
			// -1, 2 and 1 give 3 ^ -1 ^ 2 ^ 1 = -1.
			return (FundIntId ^ FundSubTypeIntID ^ FundTypeIntID ^ Sequence).GetHashCode();
		}
	}

}
