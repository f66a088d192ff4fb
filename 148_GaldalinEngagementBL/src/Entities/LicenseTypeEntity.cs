/*
 * Models one license type as a lazily loaded entity. Its data-model row comes either from the
 * constructor or from a query keyed by its guid, and each derived property is computed once from
 * that row and cached until reset. The licensed seat count is stored as a 24-byte XOR-masked block
 * holding the type's guid, the count and the account number; DecryptLicense checks and unpacks
 * that block, and EncryptLicense builds it. Assigned licenses are drawn from the shared context,
 * and Handle clears cached values when a request may have changed them.
 */
namespace Galdalin.Engagement.BL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.Engagement.BL.Entities.Queries;
    using Galdalin.Engagement.Data.DataModels.WmAdmin;
    using Galdalin.Engagement.Infrastructure.Guids;
    using Galdalin.Engagement.BL.Features.License;
    using Galdalin.Engagement.Infrastructure;
    using System.Security.Cryptography;

    public class LicenseTypeEntity : LazyEntity<LicenseGuid>, ILicenseTypeEntity, IComparable
    {
        private readonly ILicenseTypeEntityQueries _entityQueries;
        private readonly IContext _entityContext;
        private readonly SemiEagerProperty<LU_LicenseTypeDataModel> _dataModel = new SemiEagerProperty<LU_LicenseTypeDataModel>();
        private readonly LazyProperty<string> _productName = new LazyProperty<string>();
        private readonly LazyProperty<int> _productCode = new LazyProperty<int>();
        private readonly LazyProperty<int> _accountNo = new LazyProperty<int>();
        private readonly LazyProperty<short> _productId = new LazyProperty<short>();
        private readonly LazyProperty<int> _licenseCount = new LazyProperty<int>();
        private readonly LazyProperty<DateTime> _lastchangeddate = new LazyProperty<DateTime>();
        private readonly LazyProperty<List<ILicenseEntity>> _licenses = new LazyProperty<List<ILicenseEntity>>();
        /// <summary>
        /// The 31-byte mask is longer than the 24-byte payload, so the Math.Min bounds below use
        /// only its first 24 bytes.
        /// </summary>
        private readonly byte[] _licenseEncryptionKey = new byte[31];

        public LicenseTypeEntity(LicenseGuid licenseGuid, ILicenseTypeEntityQueries entityQueries, IContext entityContext)
            : base(licenseGuid)
        {
            _entityQueries = entityQueries;
            _entityContext = entityContext;
        }

        /// <summary>
        /// Seeds the cached row so DataModel never queries; the entity's guid is read from the
        /// row's licensetypeid.
        /// </summary>
        public LicenseTypeEntity(LU_LicenseTypeDataModel dataModel, ILicenseTypeEntityQueries entityQueries, IContext entityContext)
            : this((LicenseGuid)dataModel.licensetypeid, entityQueries, entityContext)
        {
            this._dataModel.Initialize(dataModel);
        }

        private LU_LicenseTypeDataModel DataModel
        {
            get
            {
                // When the row was not seeded, it is fetched by guid on first access and then
                // reused by every property below.
                return this._dataModel.Get(() => this._entityQueries.GetDataModel(this.LicenseGuid));
            }
        }

        public LicenseGuid LicenseGuid
        {
            get
            {
                return this.Guid;
            }
        }

        public string ProductName
        {
            get { return this._productName.Get(() => this.DataModel.modulename.Trim(), string.Empty); }
        }

        public int LicenseCount
        {
            // Decrypted once and cached; a block that fails its checks throws from this getter.
            get { return this._licenseCount.Get(() => DecryptLicense(this.DataModel)); }
        }

        public int AssignedLicenses
        {
            // Counts licenses of this type whose Unassigned flag is false.
            get { return this.Licenses.Count(l => !l.Unassigned); }
        }

        public bool IsOverAllocated
        {
            // With 5 assigned and a LicenseCount of 4 this is true; 4 assigned against 4 is not
            // over-allocated.
            get { return this.AssignedLicenses > this.LicenseCount;  }
        }

        public int ProductCode
        {
            get { return this._productCode.Get(() => this.DataModel.ProductCode.Value);  }
        }

        public int AccountNo
        {
            get { return this._accountNo.Get(() => this.DataModel.AccountNo); }
        }

        public Int16 ProductId
        {
            get { return this._productId.Get(() => this.DataModel.ProductID); }
        }

        public DateTime LastChangedDate
        {
            // A null date in the row reads as DateTime.MinValue.
            get { return this._lastchangeddate.Get(() => this.DataModel.lastchangeddate ?? DateTime.MinValue); }
        }

        public List<ILicenseEntity> Licenses
        {
            // Matches by reference against this instance, so only licenses whose LicenseType is
            // this same object are kept.
            get { return this._licenses.Get(() => this._entityContext.GetAllLicenses().Where(l => l.LicenseType == this).ToList()); }
        }

        public void Handle(object request)
        {
            // Dispatches on the runtime type's simple name: the two bulk requests clear only the
            // license list, while any other request also clears the product name and license
            // count.
            switch (request.GetType().Name)
            {
                case "BulkAssignLicenseToStaffRequest": this.Handle(request as BulkAssignLicenseToStaffRequest); break;
                case "BulkUnassignLicenseFromStaffRequest": this.Handle(request as BulkUnassignLicenseFromStaffRequest); break;
                default: ResetAll(); break;
            }
        }

        private void ResetAll()
        {
            this._licenses.Reset();
            this._productName.Reset();
            this._licenseCount.Reset();
        }

        private void Handle(BulkAssignLicenseToStaffRequest request)
        {
            this._licenses.Reset();
        }

        private void Handle(BulkUnassignLicenseFromStaffRequest request)
        {
            this._licenses.Reset();
        }

        private int DecryptLicense(LU_LicenseTypeDataModel dataModel)
        {
            // A zero account number means no block is stored, so the count is reported as zero.
            if (dataModel.AccountNo == 0)
            {
                return 0;
            }
            var encryptedLicense = dataModel.licensecount.ToArray();
            // Unmasks byte by byte up to the shorter of the stored block and the mask.
            var decryptedLicense = Enumerable.Range(0, Math.Min(encryptedLicense.Length, this._licenseEncryptionKey.Length))
                .Select(i => (byte)(encryptedLicense[i] ^ this._licenseEncryptionKey[i])).ToArray();
            // Layout is bytes 0–15 guid, 16–19 count, 20–23 account, with integers in
            // BitConverter's machine byte order; a block shorter than 24 bytes makes the Guid
            // constructor or BitConverter throw an ArgumentException before these checks complete.
            var controlGuid = new Guid(decryptedLicense.Take(16).ToArray());
            if (controlGuid != this.LicenseGuid)
            {
                throw new Exception("License decryption failed");
            }
            // The embedded account must equal the row's AccountNo, binding the block to one
            // account.
            var controlAccountNo = BitConverter.ToInt32(decryptedLicense.Skip(20).Take(4).ToArray(), 0);
            if (controlAccountNo != dataModel.AccountNo)
            {
                throw new Exception("License decryption failed");
            }
            // The count at offset 16 is returned only after both the guid and account checks pass.
            return BitConverter.ToInt32(decryptedLicense.Skip(16).Take(4).ToArray(), 0);
        }

        /// <summary>
        /// Builds the inverse of DecryptLicense, e.g. count 10 and account 42 fill bytes 16–19 with
        /// 10 and 20–23 with 42 before masking; account 0 yields an empty array, matching the zero
        /// shortcut on decryption.
        /// </summary>
        public Byte[] EncryptLicense(int licenseCount, int accountNo)
        {
            if (accountNo == 0)
            {
                return new Byte[] { };
            }
            var decryptedLicense = new List<byte>();
            decryptedLicense.AddRange(((Guid)this.LicenseGuid).ToByteArray());
            decryptedLicense.AddRange(BitConverter.GetBytes(licenseCount));
            decryptedLicense.AddRange(BitConverter.GetBytes(accountNo));

            return Enumerable.Range(0, Math.Min(decryptedLicense.Count, this._licenseEncryptionKey.Length))
                .Select(i => (byte)(decryptedLicense[i] ^ this._licenseEncryptionKey[i])).ToArray();
        }

        public override string ToString()
        {
            return this.ProductName;
        }

        public int CompareTo(object obj)
        {
            // Orders by ProductName via culture-sensitive string comparison of both objects'
            // ToString results.
            return this.ToString().CompareTo(obj.ToString());
        }
    }
}
