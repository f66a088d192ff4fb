/*
 * Declares the backing fields read and written by the OfficeClientDataModel properties; the Guids
 * start as Guid.Empty, the rest as null.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public partial class OfficeClientDataModel
    {
        #region Declarations
        private Guid _officeGuid;
        private Guid _clientGuid;
        private Nullable<short> _dbFlag;
        private Nullable<double> _version;
        private Nullable<DateTime> _lastChangedDate;
        #endregion Declarations
    }
}
