/*
 * Holds two Guid keys and three nullable values for one record, each property reading or writing
 * one field declared in the other part of this partial class, with no checks or conversion.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public partial class OfficeClientDataModel
    {

        #region Properties

        /// <summary>
        /// Officeguid
        /// </summary>
        public Guid Officeguid
        {
            get
            {
                return _officeGuid;
            }
            set
            {
                _officeGuid = value;
            }
        }

        /// <summary>
        /// clientguid
        /// </summary>
        public Guid clientguid
        {
            get
            {
                // Reads Guid.Empty until set, as does Officeguid, so an unassigned key is
                // indistinguishable from an empty one.
                return _clientGuid;
            }
            set
            {
                _clientGuid = value;
            }
        }

        /// <summary>
        /// dbflag
        /// </summary>
        public Nullable<short> dbflag
        {
            get
            {
                return _dbFlag;
            }
            set
            {
                _dbFlag = value;
            }
        }

        /// <summary>
        /// version
        /// </summary>
        public Nullable<double> version
        {
            get
            {
                // A double, so a value like 1.1 is held as the nearest binary fraction; compare
                // versions with a tolerance, not ==.
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// lastchangeddate
        /// </summary>
        public Nullable<DateTime> lastchangeddate
        {
            get
            {
                return _lastChangedDate;
            }
            set
            {
                _lastChangedDate = value;
            }
        }

        #endregion Properties
    }
}
