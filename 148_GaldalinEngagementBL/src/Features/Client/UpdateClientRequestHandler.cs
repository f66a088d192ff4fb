/*
 * Validates a client update, writes it to storage through a data request, then applies it to the
 * loaded client entity. Handle runs four steps in a fixed order: ValidateRequest, a GetClient
 * lookup, UpdateDatabase and UpdateEntity. UpdateDatabase first changes the entity's own data
 * models through UpdateEntityDataModel. It then builds an UpdateClientDataRequest from the request
 * values plus identifiers read from the stored rows, and passes it to the data context's
 * RequestSink. The entity's own Handle sees the request last, after both its data models and
 * storage have been updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Client;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Data.Commands.Client;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Client
{
    public class UpdateClientRequestHandler : IRequestHandler<UpdateClientRequest>
    {
        private readonly IContext _entityContext;

        public UpdateClientRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }
        
        /// <summary>
        /// Entry point for untyped dispatch. The `as` cast turns a request of any other type into
        /// null, so the typed overload then throws ArgumentNullException rather than
        /// InvalidCastException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            
            return Handle(request as UpdateClientRequest);
        }

        public RequestResult Handle(UpdateClientRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            
            // Validation runs before any lookup or write, so a rejected request leaves both the
            // entity and storage unchanged.
            ValidateRequest(request);
            // ValidateRequest has already checked that this client's DataModel exists, so the
            // later steps can dereference it.
            var client = _entityContext.GetClient(request.ClientGuid);
            UpdateDatabase(request, client);
            UpdateEntity(request, client);
            
            return RequestResult.SuccessWithData;
        }

        private void UpdateEntity(UpdateClientRequest request, IClientEntity client)
        {
            client.Handle(request);
        }

        /// <summary>
        /// The order inside this method matters. UpdateEntityDataModel runs first, so any field
        /// this method reads back from client (such as addresstypeid) already holds its updated
        /// value.
        /// </summary>
        public void UpdateDatabase(UpdateClientRequest request, IClientEntity client)
        {
            UpdateEntityDataModel(request, client);
            
            // If no matching default row exists, the lookup returns null. The data request then
            // carries no phone or fax model, so that row is not updated.
            var phoneDataModel = client.PhoneDataModels.Find(p => p.bdefault && p.phonetypeid == 6); //6 - PHONE                      
			var faxDataModel = client.PhoneDataModels.Find(p => p.phonetypeid == 7 && p.bdefault); //7 - FAX

            // Creation fields come from the stored client, not the request, so the outgoing row
            // keeps its original creator and date. A client with no CreatedBy is sent Guid.Empty.
            // An absent IndustryType is sent as the type's default value.
            var updateClientRequest = new UpdateClientDataRequest
            {
                DataModel = new ClientDataModel
                {
                    credithold = request.Credithold,
                    fedempid = request.FederalId,
                    industrytypeid = request.IndustryType.GetValueOrDefault(),
                    prospect = request.Prospect,
                    url = request.Url,
                    clientguid = client.ClientGuid,
                    clientid = request.ClientId,
                    entitytypeid = request.EntityTypeId,
                    createdby = client.CreatedBy == null ? (StaffGuid)Guid.Empty : client.CreatedBy.StaffGuid,
                    createddate = client.CreatedDate.Value,
                    name = request.Name,
                    name2 = request.Name2,
                    primaryemail = request.PrimaryEmail,
                    secondaryemail = request.SecondaryEmail,
                    stateid = request.StateId,
                    lastchangedby = request.LoggedinStaffGuid
                },
                AddressDataModel = new ClientAddressDataModel
                {
                    addresstypeid = client.AddressDataModel.addresstypeid,
                    clientaddressguid = client.AddressDataModel.clientaddressguid,
                    aptnum = request.AptNumber,
                    city = request.City,
                    country = request.Country,
                    defaultflag = request.DefaultAddress,
                    province = request.Province,
                    state = request.State,
                    street2 = request.Address2,
                    zip = request.ZipCode,
                    street1 = request.Address
                },                
                PhoneDataModel = phoneDataModel == null ? null : new ClientPhoneDataModel
                {
                    bdefault = request.DefaultPhone,                     
                    phonenumber = request.Phone,
					phonetypeid = phoneDataModel.phonetypeid,
                    clientguid = phoneDataModel.clientguid,
                    extension = request.Extension,
                    phoneguid = phoneDataModel.phoneguid
                },
                FaxDataModel = faxDataModel == null ? null : new ClientPhoneDataModel
                {
                    bdefault = request.DefaultFax,
                    clientguid = faxDataModel.clientguid,
                    extension = request.FaxExtension,
                    phoneguid = faxDataModel.phoneguid,
                    phonetypeid = faxDataModel.phonetypeid,                    
                    phonenumber = request.Fax
                }
            };

            // The data write happens here, before UpdateEntity passes the request to the entity.
            _entityContext.DataContext.RequestSink.Handle(updateClientRequest);
        }

        /// <summary>
        /// Mirrors the request onto the cached data models. Client fields are always copied.
        /// Address, phone and fax are changed only when their default flag in the request is set,
        /// while the data request built above carries them in every case.
        /// </summary>
        private void UpdateEntityDataModel(UpdateClientRequest request, IClientEntity client)
        {
            client.DataModel.clientid = request.ClientId;
            client.DataModel.name = request.Name;
            client.DataModel.name2 = request.Name2;
            client.DataModel.primaryemail = request.PrimaryEmail;
            client.DataModel.secondaryemail = request.SecondaryEmail;
            client.DataModel.url = request.Url;
            client.DataModel.entitytypeid = request.EntityTypeId;
            client.DataModel.industrytypeid = request.IndustryType.GetValueOrDefault();
            client.DataModel.stateid = request.StateId;
            client.DataModel.fedempid = request.FederalId;
            client.DataModel.credithold = request.Credithold;
            client.DataModel.prospect = request.Prospect;

            // With DefaultAddress false, the entity keeps its previous address values, including
            // its type.
            if (request.DefaultAddress)
            {
                client.AddressDataModel.addresstypeid = 2;
                client.AddressDataModel.street1 = request.Address;
                client.AddressDataModel.street2 = request.Address2;
                client.AddressDataModel.aptnum = request.AptNumber;
                client.AddressDataModel.city = request.City;
                client.AddressDataModel.state = request.State;
                client.AddressDataModel.province = request.Province;
                client.AddressDataModel.country = request.Country;
                client.AddressDataModel.zip = request.ZipCode;
                client.AddressDataModel.defaultflag = request.DefaultAddress;
            }

            if (request.DefaultPhone)
            {
                // Like the data request, this lookup takes the row of type 6 flagged as default.
                var phoneDataModel = client.PhoneDataModels.Find(p => p.bdefault && p.phonetypeid == 6); //6 - PHONE
                // A client with no default row of type 6 is skipped without error. The fax branch
                // below behaves the same way for type 7.
                if (phoneDataModel != null)                
                    phoneDataModel.phonenumber = request.Phone;                
            }

            if (request.DefaultFax)
            {
                var faxDataModel = client.PhoneDataModels.Find(p => p.phonetypeid == 7 && p.bdefault); //7 - FAX
                if (faxDataModel != null)                
                    faxDataModel.phonenumber = request.Fax;                
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. Data annotations come first, then the
        /// IndustryType and EntityTypeId lookups, then the client's existence, then the null
        /// checks.
        /// </summary>
        public void ValidateRequest(UpdateClientRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			var results = new List<ValidationResult>();
			// The final true makes the validator check every annotated property rule, not only
			// [Required].
			var isValid = Validator.TryValidateObject(request, new ValidationContext(request), results, true);
			if (!isValid)
			{
				// All annotation failures are reported together in one exception message, one per
				// line.
				throw new ArgumentException(string.Join("\r\n", results));
			}

            // IndustryType is optional and is looked up only when present. EntityTypeId below is
            // always looked up.
            if (request.IndustryType.HasValue)
            {
                var industryType = _entityContext.GetIndustryType(request.IndustryType.Value);
                if (industryType == null)
                {
                    throw new ArgumentOutOfRangeException(nameof(request.IndustryType), "Industry type does not exist");
                }
            }

            var entityType = _entityContext.GetEntityType(request.EntityTypeId);
            if (entityType == null)
            {
                throw new ArgumentOutOfRangeException("EntityType", "Entity type does not exist");
            }

            // This assumes GetClient returns an object even for an unknown guid. A missing client
            // shows up as a null DataModel.
            var client = _entityContext.GetClient(request.ClientGuid);
            if (client.DataModel == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request.ClientGuid), "Client does not exist");
            }

            // These checks reject only null. An empty string passes.
            if (request.Extension == null)
            {
                throw new ArgumentNullException(nameof(request.Extension));
            }

            if (request.FaxExtension == null)
            {
                throw new ArgumentNullException(nameof(request.FaxExtension));
            }

            if (request.Url == null)
            {
                throw new ArgumentNullException(nameof(request.Url));
            }

            if (request.Credithold == null)
            {
                throw new ArgumentNullException(nameof(request.Credithold));
            }

            if (request.Prospect == null)
            {
                throw new ArgumentNullException(nameof(request.Prospect));
            }
        }
	}
}
