/*
 * Exposes client records and their entity-type and industry-type lookups through an API surface
 * that hands every public operation to the injected invoker together with the caller's context.
 * Each operation opens its own context from Context.Instance inside a using block. It then either
 * reads entities or passes a create or update request to that context's request sink. Entities are
 * turned into response DTOs by the overloaded Translate methods. Add and Update check the calling
 * staff member's group rights before building a request, while the read operations make no rights
 * check in this class.
 */
#region Auto Generated Code
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Client;
using Galdalin.Engagement.Data.Infrastructure;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Commands.Interfaces;
using Galdalin.Engagement.Facade.Interfaces;

namespace Galdalin.Engagement.API.Client
{
	internal class ClientApi : IClientApi
	{
		/// <summary>
		/// Every public method passes its work to this invoker as a lambda along with the caller's
		/// context, so the invoker decides how the lambda is run.
		/// </summary>
		private readonly IApiInvoker _apiInvoker;

		public ClientApi(IApiInvoker apiInvoker)
		{
			_apiInvoker = apiInvoker;
		}

		public List<ClientResponseDto> GetAll(IApiContext apiContext) 
		{
			return _apiInvoker.Invoke(apiContext, () => { return GetList(); });
		}
		
		public List<ClientResponseDto> GetAll(IApiContext apiContext, FileRoomGuid fileroomGuid) 
		{
			return _apiInvoker.Invoke(apiContext, () => { return GetList(fileroomGuid); });
		}
		
		public ClientResponseDto Get(IApiContext apiContext, ClientGuid key)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var ctx = Context.Instance)
				{
					var result = ctx.GetClient(key);
					// GetClient returns an object even when no client matches, and a null
					// DataModel marks the miss, so an unknown key yields null here rather than an
					// exception.
					return result.DataModel != null ? Translate(result) : null;
				}
			});
		}

		public void Add(IApiContext apiContext, ClientRequestDto item)
		{
			_apiInvoker.Invoke(apiContext, () =>
			{
				using (var ctx = Context.Instance)
				{
					var user = ctx.GetStaff(apiContext.StaffGuid);
					// The null test short-circuits before StaffGroup is touched, so a caller with
					// no staff record is refused in the same way as one whose group lacks the
					// Create right.
					if (user == null || user.StaffGroup.GroupRights.ClientRights.Create == false)
						throw new UnauthorizedAccessException(Resource.InsufficientRights);

					// Even with Create granted, a group flagged CannotAddToCfr is refused when the
					// context is central: with Create true and the flag true, IsCentral false
					// passes while IsCentral true throws.
					if (user.StaffGroup.GroupRights.ClientRights.CannotAddToCfr && apiContext.IsCentral)
						throw new UnauthorizedAccessException(Resource.InsufficientRights);

					// The key is always generated here, overwriting any ClientGuid the caller put
					// on the DTO, and the same value is copied into the request below.
					item.ClientGuid = Guid.NewGuid();

					// Fields the DTO does not carry, namely apartment, province, extensions,
					// credit hold and prospect, are sent as empty strings, and address, phone and
					// fax are each marked as the default.
					var request = new CreateClientRequest
					{
						LoggedinStaffGuid = apiContext.StaffGuid,
						FileRoomGuid = item.FileRoomGuid,
						ClientGuid = item.ClientGuid, ClientId = item.Id, Name = item.Name, Name2 = item.Name2,
						Address = item.Address,
						Address2 = item.Address2, AptNumber = string.Empty, City = item.City, State = item.State,
						ZipCode = item.ZipCode, Country = item.Country, Province = string.Empty, DefaultAddress = true,
						Phone = item.Phone, Extension = string.Empty, DefaultPhone = true, Fax = item.Fax,
						FaxExtension = string.Empty, DefaultFax = true, Url = item.Url, PrimaryEmail = item.PrimaryEmail,
						SecondaryEmail = item.SecondaryEmail, FederalId = item.FederalId, StateId = item.StateId,
						IndustryType = item.IndustryTypeId, EntityTypeId = item.EntityTypeId,
						Credithold = string.Empty, Prospect = string.Empty,
					};

					// The create request is handled while the context is still open, inside the
					// using block.
					ctx.RequestSink.Handle(request);
				}
			});
		}

		public void Update(IApiContext apiContext, ClientRequestDto item)
		{
			_apiInvoker.Invoke(apiContext, () =>
			{
				using (var ctx = Context.Instance)
				{
					var user = ctx.GetStaff(apiContext.StaffGuid);
					// Update needs only the Modify right; unlike Add it has no central-context
					// check, sends no FileRoomGuid and keeps the caller's ClientGuid as the key of
					// the record to change.
					if (user == null || user.StaffGroup.GroupRights.ClientRights.Modify == false)
						throw new UnauthorizedAccessException(Resource.InsufficientRights);

					var request = new UpdateClientRequest
					{
						LoggedinStaffGuid = apiContext.StaffGuid,						
						ClientGuid = item.ClientGuid,
						ClientId = item.Id, Name = item.Name, Name2 = item.Name2,
						Address = item.Address,
						Address2 = item.Address2, AptNumber = string.Empty, City = item.City, State = item.State,
						ZipCode = item.ZipCode, Country = item.Country, Province = string.Empty, DefaultAddress = true,
						Phone = item.Phone, Extension = string.Empty, DefaultPhone = true, Fax = item.Fax,
						FaxExtension = string.Empty, DefaultFax = true, Url = item.Url, PrimaryEmail = item.PrimaryEmail,
						SecondaryEmail = item.SecondaryEmail, FederalId = item.FederalId, StateId = item.StateId,
						IndustryType = item.IndustryTypeId, EntityTypeId = item.EntityTypeId,
						Credithold = string.Empty, Prospect = string.Empty,
					};

					ctx.RequestSink.Handle(request);
				}
			});
		}

		public List<ClientEntityTypeResponseDto> GetAllClientEntityTypes(IApiContext apiContext)
		{
			return _apiInvoker.Invoke(apiContext, () => { return GetEntityTypeList(); });
		}

		public ClientEntityTypeResponseDto GetClientEntityType(IApiContext apiContext, short entityId)
		{
			return _apiInvoker.Invoke(apiContext,
			                          () =>
			                          {
			                              using (var ctx = Context.Instance)
			                              {
			                                  var entityType = ctx.GetEntityType(entityId);
			                                  // An unknown id throws a plain Exception, unlike
			                                  // Get, which returns null for an unknown client.
			                                  if (entityType == null)
			                                      throw new Exception("Not a valid Entity Id");
			                                  return Translate(entityType);
			                              }
			                          });
		}

		public List<ClientIndustryTypeResponseDto> GetAllClientIndustryTypes(IApiContext apiContext)
		{
			return _apiInvoker.Invoke(apiContext, () => { return GetIndustryTypeList(); });
		}

		public ClientIndustryTypeResponseDto GetClientIndustryType(IApiContext apiContext, short industryId)
		{
			return _apiInvoker.Invoke(apiContext,
			                          () =>
			                          {
			                              using (var ctx = Context.Instance)
			                              {
			                                  var industryType = ctx.GetIndustryType(industryId);
			                                  // As with entity types, an unknown industry id
			                                  // throws instead of returning null.
			                                  if (industryType == null)
			                                      throw new Exception("Not a valid Industry Id");
			                                  return Translate(industryType);
			                              }
			                          });
		}

		public List<ClientResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (var ctx = Context.Instance)
				{
					// pageNumber and pageSize go to GetPageClient unchecked, so how zero or
					// negative values behave is decided by that call.
					return ctx.GetPageClient(pageNumber, pageSize).Select(Translate).ToList();
				}
			});
		}

		private ClientIndustryTypeResponseDto Translate(IIndustryTypeEntity entityType)
		{
			return new ClientIndustryTypeResponseDto
			{
				IndustryTypeId = entityType.IndustryTypeId,
				Name = entityType.Name,
				Description = entityType.Description
			};
		}

		private ClientEntityTypeResponseDto Translate(IEntityTypeEntity entityType)
		{
			return new ClientEntityTypeResponseDto
			{
				EntityTypeId = entityType.EntityTypeId,
				Name = entityType.Name,
				Description = entityType.Description
			};
		}

		/// <summary>
		/// A missing industry type, creator or last changer maps to a null id, and missing dates
		/// map to DateTime.MinValue. EntityType is read without a null test, so every client passed
		/// here must carry an entity type.
		/// </summary>
		private ClientResponseDto Translate(IClientEntity entity)
		{
			return new ClientResponseDto
			{
				ClientGuid = entity.ClientGuid,
				Id = entity.ClientId,
				Name = entity.Name,
				Name2 = entity.Name2,
				Address = entity.Address,
				Address2 = entity.Address2,
				City = entity.City,
				State = entity.State,
				ZipCode = entity.ZipCode,
				Country = entity.Country,
				Phone = entity.Phone,
				Fax = entity.Fax,
				Url = entity.Url,
				PrimaryEmail = entity.PrimaryEmail,
				SecondaryEmail = entity.SecondaryEmail,
				FederalId = entity.FederalId,
				StateId = entity.StateId,
				IndustryTypeId = entity.IndustryType?.IndustryTypeId,
				EntityTypeId = entity.EntityType.EntityTypeId,
				CreatedBy = entity.CreatedBy?.StaffGuid,
				CreatedDate = entity.CreatedDate ?? DateTime.MinValue,
				LastChangedBy = entity.LastChangedBy?.StaffGuid,
				LastChangedDate = entity.LastChangedDate ?? DateTime.MinValue
			};
		}

		/// <summary>
		/// ToList materializes the sequence before the using block disposes the context, whereas
		/// the bare Select would defer enumeration until after disposal.
		/// </summary>
		private List<ClientResponseDto> GetList()
		{
			using (var ctx = Context.Instance)
			{
				return ctx.GetAllClients().Select(Translate).ToList();
			}
		}

		/// <summary>
		/// Same as the parameterless overload, but only clients of the given file room are
		/// requested.
		/// </summary>
		private List<ClientResponseDto> GetList(FileRoomGuid fileroomGuid)
		{
			using (var ctx = Context.Instance)
			{
				return ctx.GetAllClients(fileroomGuid).Select(Translate).ToList();
			}
		}
		
		/// <summary>
		/// Materialized inside the using block for the same reason as GetList.
		/// </summary>
		private List<ClientEntityTypeResponseDto> GetEntityTypeList()
		{
			using (var ctx = Context.Instance)
			{
				return ctx.GetAllEntityTypes().Select(Translate).ToList();
			}
		}
		
		/// <summary>
		/// Materialized inside the using block for the same reason as GetList.
		/// </summary>
		private List<ClientIndustryTypeResponseDto> GetIndustryTypeList()
		{
			using (var ctx = Context.Instance)
			{
				return ctx.GetAllIndustryTypes().Select(Translate).ToList();
			}
		}
		
		#endregion

		#region Custom Code
		#endregion
	}
}
