/*
 * Exposes one client contact's fields by reading a contact record and its phone rows from the
 * query object on demand. A contact is built either from its guid, which leaves the record to be
 * loaded through GetDataModel, or from a record already in hand, which is handed to the holder up
 * front. Phone rows are fetched separately through GetPhoneDataModels, only when Phone, Extension
 * or Fax is read. Display and sorting both use the "LastName, FirstName" text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class ClientContactEntity : LazyEntity<ClientContactGuid>, IClientContactEntity, IComparable
    {
        private readonly IClientContactEntityQueries _entityQueries;
        private readonly IClientEntity _clientEntity;

        private readonly SemiEagerProperty<ClientContactDataModel> _dataModel =
            new SemiEagerProperty<ClientContactDataModel>();

        private readonly LazyProperty<List<ClientContactPhoneDataModel>> _phoneDataModels =
            new LazyProperty<List<ClientContactPhoneDataModel>>();
        
        public ClientContactEntity(
            ClientContactGuid clientContactGuid,
            IClientContactEntityQueries entityQueries,
            IClientEntity clientEntity
        ) : base(clientContactGuid)
        {
            _entityQueries = entityQueries;
            _clientEntity = clientEntity;
        }

        /// <summary>
        /// Reuses the guid constructor with the record's own guid, so the guid and the record
        /// cannot disagree.
        /// </summary>
        public ClientContactEntity(
            ClientContactDataModel dataModel,
            IClientContactEntityQueries entityQueries,
            IClientEntity clientEntity
        ) : this(dataModel.clientcontactguid, entityQueries, clientEntity)
        {
            // Seeds the holder with the given record before DataModel is read, rather than leaving
            // it to the query.
            _dataModel.Initialize(dataModel);
        }

        private ClientContactDataModel DataModel =>
            _dataModel.Get(
                () => _entityQueries.GetDataModel(ClientContactGuid)
            );

        public ClientContactGuid ClientContactGuid => Guid;

        public IClientEntity Client => _clientEntity;

        public string Title => DataModel.personaltitle;

        public string LastName => DataModel.lastname;

        public string FirstName => DataModel.firstname;

        public string Position => DataModel.jobtitle;

        public string Department => DataModel.department;

        private List<ClientContactPhoneDataModel> PhoneDataModels =>
            _phoneDataModels.Get(
                () => _entityQueries.GetPhoneDataModels(Guid)
            );

        /// <summary>
        /// Phone and Extension both take the first phone row with type id 9, and give an empty
        /// string rather than null when there is none.
        /// </summary>
        public string Phone => PhoneDataModels.FirstOrDefault(p => p.phonetypeid == 9) is ClientContactPhoneDataModel phone ? phone.phonenumber : string.Empty;

        public string Extension => PhoneDataModels.FirstOrDefault(p => p.phonetypeid == 9) is ClientContactPhoneDataModel phone ? phone.extension : string.Empty;

        /// <summary>
        /// Fax follows the same rule, using the first row with type id 10.
        /// </summary>
        public string Fax => PhoneDataModels.FirstOrDefault(p => p.phonetypeid == 10) is ClientContactPhoneDataModel fax ? fax.phonenumber : string.Empty;

        public string Email => DataModel.email;

        public DateTime? Birthday => DataModel.birthday;

        public string Spouse => DataModel.spouse;

        public string Memo => DataModel.memo;

        /// <summary>
        /// Tests only the lowest bit of dbflag: for example, 3 (binary 11) gives true and 2 (binary
        /// 10) gives false.
        /// </summary>
        public bool Deleted => (DataModel.dbflag & 1) == 1;
        
        /// <summary>
        /// Null names become empty text here, so LastName "Lee" with a null FirstName gives "Lee,
        /// ".
        /// </summary>
        public override string ToString() => $"{LastName}, {FirstName}";

        /// <summary>
        /// Compares display strings using culture-sensitive string ordering, so contacts sort by
        /// last name and then by first name.
        /// </summary>
        public int CompareTo(object obj) => ToString().CompareTo(obj.ToString());
    }
}
