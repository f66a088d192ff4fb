/*
 * Declares one backing field for each Office property; renaming a field here needs the same change
 * in the property half. Strings and nullables start as null.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public partial class Office
    {
        #region Declarations
        private Guid _officeGuid;
        private String _name;
        private String _addr1;
        private String _addr2;
        private String _city;
        private String _state;
        private String _zip;
        private String _phone;
        private String _fax;
        private String _url;
        private String _country;
        private String _custId;
        /// <summary>
        /// Like _officeGuid, this is not nullable, so it reads Guid.Empty until set.
        /// </summary>
        private Guid _firmId;
        private Nullable<short> _dbFlag;
        private Nullable<DateTime> _lastChangedDate;
        private Nullable<int> _accountNo;
        #endregion Declarations
    }
}
