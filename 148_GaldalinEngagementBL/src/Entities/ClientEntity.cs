/*
 * ClientEntity wraps one client record, keyed by its ClientGuid, and loads each piece of data on
 * first access through cached property holders: the main data model, address, phones, entity and
 * industry types, contacts, binders and staff links. The guid-only constructor defers all loading,
 * while the data-model constructor hands an already-loaded record to the DataModel holder. Callers
 * invalidate caches through Handle(object), which dispatches on the request's runtime type name to
 * overloads that clear only the affected holders; unrecognized requests clear everything through
 * Reset. Sorting and display both rely on ToString, which combines ClientId and Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Binder;
using Galdalin.Engagement.BL.Features.Client;
using Galdalin.Engagement.BL.Features.ClientId;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class ClientEntity : 
		LazyEntity<ClientGuid>, 
        IClientEntity,
        IComparable
    {
        private readonly IClientEntityQueries _entityQueries;
        private readonly IContext _context;

        public ClientEntity(ClientGuid clientGuid, IClientEntityQueries entityQueries, IContext context): base(clientGuid)
        {
            _entityQueries = entityQueries;
            _context = context;
        }
        /// <summary>
        /// The base guid comes from casting dataModel.clientguid, so dataModel must not be null.
        /// </summary>
        public ClientEntity(ClientDataModel dataModel, IClientEntityQueries clientQueries, IContext context): base((ClientGuid)dataModel.clientguid)
        {
            // The field initializers have already run, so _dataModel exists when the constructor
            // body passes it the loaded record.
            _dataModel.Initialize(dataModel);
            _entityQueries = clientQueries;
            _context = context;
        }

		//DataModel property introduced for executing DataModel queries.
		private readonly SemiEagerProperty<ClientDataModel> _dataModel = new SemiEagerProperty<ClientDataModel>();
		public ClientDataModel DataModel => _dataModel.Get(()=>_entityQueries.GetDataModel(Guid));

        private readonly LazyProperty<ClientAddressDataModel> _addressDataModel = new LazyProperty<ClientAddressDataModel>();
        public ClientAddressDataModel AddressDataModel => _addressDataModel.Get(()=>_entityQueries.GetAddressDataModel(Guid));
        private readonly LazyProperty<List<ClientPhoneDataModel>> _phoneDataModels = new LazyProperty<List<ClientPhoneDataModel>>();
        public List<ClientPhoneDataModel> PhoneDataModels => _phoneDataModels.Get(()=>_entityQueries.GetPhoneDataModels(Guid));

		//----------------------- Property Getters -----------------------
		public ClientGuid ClientGuid => Guid;
		public string ClientId => DataModel.clientid;
		public string Name => DataModel.name;
		public string Name2 => DataModel.name2;
		public string Address => AddressDataModel.street1;
		public string Address2 => AddressDataModel.street2;
		public string City => AddressDataModel.city;
		public string State => AddressDataModel.state;
		public string ZipCode => AddressDataModel.zip;
		public string Country => AddressDataModel.country;
		
		/// <summary>
		/// Phone takes the first phone record whose phonetypeid is 6, and Fax takes the first whose
		/// phonetypeid is 7; if none matches, the property returns an empty string rather than
		/// null.
		/// </summary>
		public string Phone => PhoneDataModels.FirstOrDefault(p => p.phonetypeid == 6)?.phonenumber ?? string.Empty;
		public string Fax => PhoneDataModels.FirstOrDefault(p => p.phonetypeid == 7)?.phonenumber ?? string.Empty;
		
		public string Url => DataModel.url;
		public string PrimaryEmail => DataModel.primaryemail;
		public string SecondaryEmail => DataModel.secondaryemail;
		public string FederalId => DataModel.fedempid;
		public string StateId => DataModel.stateid;
		private readonly LazyProperty<IEntityTypeEntity> _entityType = new LazyProperty<IEntityTypeEntity>();
		/// <summary>
		/// Resolving the entity type reads DataModel.entitytypeid, so it triggers the main record
		/// load if that has not happened yet.
		/// </summary>
		public IEntityTypeEntity EntityType => _entityType.Get(()=>_context.GetEntityType(DataModel.entitytypeid));
		private readonly LazyProperty<IIndustryTypeEntity> _industryType = new LazyProperty<IIndustryTypeEntity>();
		public IIndustryTypeEntity IndustryType => _industryType.Get(()=>_context.GetIndustryType(DataModel.industrytypeid));
		
        private readonly LazyProperty<List<IClientContactEntity>> _contacts = new LazyProperty<List<IClientContactEntity>>();
        public List<IClientContactEntity> Contacts => _contacts.Get(()=>_entityQueries.GetContacts(this));
        private readonly LazyProperty<List<IBinderEntity>> _binders = new LazyProperty<List<IBinderEntity>>();
        /// <summary>
        /// Scans every binder the context returns and keeps those whose Client is this very
        /// instance, so a different ClientEntity object for the same guid would not match.
        /// </summary>
        public List<IBinderEntity> Binders => _binders.Get(()=>_context.GetAllBinders().Where(e => e.Client == this).ToList(), new List<IBinderEntity>());
		
		private readonly LazyProperty<IStaffEntity> _createdBy = new LazyProperty<IStaffEntity>();
		private readonly LazyProperty<IStaffEntity> _lastChangedBy = new LazyProperty<IStaffEntity>();
		/// <summary>
		/// createdby and lastchangedby are cast to StaffGuid before the staff lookup through the
		/// context.
		/// </summary>
		public IStaffEntity CreatedBy => _createdBy.Get(()=>_context.GetStaff((StaffGuid)DataModel.createdby));
		public DateTime? CreatedDate => DataModel.createddate;
		public IStaffEntity LastChangedBy => _lastChangedBy.Get(()=>_context.GetStaff((StaffGuid)DataModel.lastchangedby));
		public DateTime? LastChangedDate => DataModel.lastchangeddate;
		

        //----------------------- Handle(object request) -----------------------
 		//This method determines which private Handle to call.
 		//The private Handle method is overloaded and each overload accepts a different request class as an argument.

		public void Handle(object request)
		{
		    // Dispatch matches only the exact simple type name, so a subclass of a known request
		    // falls to the default branch and clears every cache; a null request throws here.
		    switch (request.GetType().Name)
            {
                case nameof(CreateBinderRequest): Handle(request as CreateBinderRequest); break;
                case nameof(UpdateClientRequest): Handle(request as UpdateClientRequest); break;
                case nameof(UpdateClientIdAndNameRequest): Handle(request as UpdateClientIdAndNameRequest); break;
                default: Reset(); break;
            }	
		}
		
		/// <summary>
		/// Clears all nine cached holders so the next property access queries fresh data.
		/// </summary>
		public void Reset()
		{
			_dataModel.Reset();
			_addressDataModel.Reset();
			_phoneDataModels.Reset();
			_entityType.Reset();
			_industryType.Reset();
			_contacts.Reset();
			_binders.Reset();
			_createdBy.Reset();
			_lastChangedBy.Reset();
		}

		public int CompareTo(object obj)
		{
			// Ordering compares display strings, so two clients with equal ToString text compare
			// as 0; a null obj throws.
			return ToString().CompareTo(obj.ToString());
		}


        //------------------ private void Handle*Request*(request class) ------------------
		//The objective of these methods is to determine if the specified reset* members shoudl be reset.

		private void Handle(CreateBinderRequest request)
		{
		    // Only the binder list can change when a binder is created, so the other caches are
		    // kept.
		    _binders.Reset();
		}

		private void Handle(UpdateClientRequest request)
		{
		    // These caches feed the client detail, address, phone, entity type and industry type
		    // properties, so all are cleared for an update to the client.
		    _dataModel.Reset();
			_addressDataModel.Reset();
			_phoneDataModels.Reset();
			_entityType.Reset();
			_industryType.Reset();
		}                

		/// <summary>
		/// Only the main record and the entity type derived from it are cleared; the address,
		/// phones, industry type, contacts, binders and staff caches stay as loaded.
		/// </summary>
		private void Handle(UpdateClientIdAndNameRequest request)
		{
			_dataModel.Reset();
			_entityType.Reset();
		}

		public override string ToString()
		{
			// For example, ClientId "C100" and Name "Alpha Ltd" give "C100 - Alpha Ltd", while an
			// empty or null ClientId gives just "Alpha Ltd".
			if (!string.IsNullOrEmpty(ClientId))
				return $"{ClientId} - {Name}";

			return Name;
		}
    }
}
