/*
 * Wraps a firm's data model as an entity and exposes its fields as read-only properties. Most
 * values are read straight from the data model. The address fields and the account number are
 * instead loaded on demand through LazyProperty wrappers that call the query object. The address
 * lookup is keyed by the file room guid from the data model together with the entity's guid.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class FirmEntity : LazyEntity<FirmGuid>, IFirmEntity
    {
        #region Fields

        private readonly FirmDataModel _dataModel;
        private readonly IFirmEntityQueries _entityQueries;

        private readonly LazyProperty<FirmAddressDataModel> _addressDataModel;

        private readonly LazyProperty<int?> _accountNumber;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// With this constructor _dataModel stays null, so every property that reads DataModel
        /// needs the data-model constructor.
        /// </summary>
        public FirmEntity(FirmGuid firmGuid, IFirmEntityQueries entityQueries)
            : base(firmGuid)
        {
            _addressDataModel = new LazyProperty<FirmAddressDataModel>();

            _accountNumber = new LazyProperty<int?>();

            _entityQueries = entityQueries;
        }

        /// <summary>
        /// Chains to the guid constructor by casting dataModel.firmguid, so dataModel must not be
        /// null.
        /// </summary>
        public FirmEntity(FirmDataModel dataModel, IFirmEntityQueries entityQueries)
            : this((FirmGuid)dataModel.firmguid, entityQueries)
        {
            _dataModel = dataModel;
        }

        private FirmDataModel DataModel => _dataModel;

        /// <summary>
        /// FileRoomGuid comes from DataModel, so the address query also depends on the data model
        /// being set.
        /// </summary>
        private FirmAddressDataModel AddressDataModel => _addressDataModel.Get(() => _entityQueries.GetAddressDataModel(this.FileRoomGuid, this.Guid));

        #endregion Constructors

        #region Properties

        #region Guids

        public FirmGuid FirmGuid => this.Guid;

        public FileRoomGuid FileRoomGuid => (FileRoomGuid)this.DataModel.lfrguid;

        #endregion Guids

        public string Name => this.DataModel.name;

        public string Address => this.AddressDataModel.street1;

        public string Address2 => this.AddressDataModel.street2;

        public string City => this.AddressDataModel.city;

        public string State => this.AddressDataModel.state;

        public string ZipCode => this.AddressDataModel.zip;

        public string Country => this.AddressDataModel.country;

        public string Url => this.DataModel.url;

        public string Id => this.DataModel.custid;

        public short? Status => this.DataModel.firmstatus;

        public int? AccountNumber => _accountNumber.Get(_entityQueries.GetAccountNumber);

        public int? GroupCode => this.DataModel.GroupCode;

        #endregion Properties
    }
}
