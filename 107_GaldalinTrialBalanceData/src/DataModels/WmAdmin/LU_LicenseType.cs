/*
 * Holds one license-type record as plain read-write properties, each passing values straight to
 * and from its own private field with no checks or conversions. Nothing here keeps the values
 * consistent with one another, so any rule about them belongs to the code that fills or reads
 * these objects.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_LicenseType
    {
        private System.Guid _licenseTypeId;
        private string _moduleName;
        /// <summary>
        /// Stored as raw bytes, not a number. The property hands back and accepts the same array
        /// reference, so changing the array's elements after a get or set also changes this
        /// object's value.
        /// </summary>
        private byte[] _licenseCount;
        private System.Nullable<short> _dbFlag;
        private System.Nullable<System.DateTime> _lastChangedDate;
        /// <summary>
        /// This field is non-nullable, so an unset value reads as 0 rather than null. GroupCode and
        /// ProductCode below can hold null instead.
        /// </summary>
        private int _accountNo;
        private System.Nullable<int> _groupCode;
        private System.Nullable<int> _productCode;
        private string _thirdPartyCode;
        private short _productId;
        private short _brandId;
        
        public System.Guid licensetypeid
        {
            get => this._licenseTypeId;
            set => this._licenseTypeId = value;
        }
        
        public string modulename
        {
            get => this._moduleName;
            set => this._moduleName = value;
        }
        
        public byte[] licensecount
        {
            get => this._licenseCount;
            set => this._licenseCount = value;
        }
        
        public System.Nullable<short> dbflag
        {
            get => this._dbFlag;
            set => this._dbFlag = value;
        }
        
        public System.Nullable<System.DateTime> lastchangeddate
        {
            get => this._lastChangedDate;
            set => this._lastChangedDate = value;
        }
        public int AccountNo
        {
            get => this._accountNo;
            set => this._accountNo = value;
        }
        public System.Nullable<int> GroupCode
        {
            get => this._groupCode;
            set => this._groupCode = value;
        }
        public System.Nullable<int> ProductCode
        {
            get => this._productCode;
            set => this._productCode = value;
        }
        
        public string ThirdPartyCode
        {
            get => this._thirdPartyCode;
            set => this._thirdPartyCode = value;
        }
        public short ProductID
        {
            get => this._productId;
            set => this._productId = value;
        }
        public short BrandID
        {
            get => this._brandId;
            set => this._brandId = value;
        }
    }
}
