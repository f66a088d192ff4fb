/*
 * Carries two Guids, three DateTimes and an int flag as get/set properties over private fields. No
 * member reads, compares or updates another, so any agreement between the values is left to the
 * caller.
 */
#region Using Directives
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;
using System;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
#endregion

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class AD_Staff
    {
        System.Guid ad_staffguid;
        public System.Guid StaffGuid
        {
            get
            {
                return ad_staffguid;
            }
            set
            {
                ad_staffguid = value;
            }
        }
        /// <summary>
        /// StaffGuid and AD_StaffGuid are independent, and nothing requires them to match or to be
        /// anything other than Guid.Empty.
        /// </summary>
        System.Guid ad_AD_staffguid;
        public System.Guid AD_StaffGuid
        {
            get
            {
                return ad_AD_staffguid;
            }
            set
            {
                ad_AD_staffguid = value;
            }
        }
        /// <summary>
        /// AD_LastModifiedDate and LocalLastModifiedDate are never compared or kept in step here. A
        /// caller that checks which one is newer has to read both itself, and an unset value counts
        /// as DateTime.MinValue.
        /// </summary>
        System.DateTime ad_AD_LastModifiedDate;
        public System.DateTime AD_LastModifiedDate
        {
            get
            {
                return ad_AD_LastModifiedDate;
            }
            set
            {
                ad_AD_LastModifiedDate = value;
            }
        }
        System.DateTime ad_LocalLastModifiedDate;
        public System.DateTime LocalLastModifiedDate
        {
            get
            {
                return ad_LocalLastModifiedDate;
            }
            set
            {
                ad_LocalLastModifiedDate = value;
            }
        }
        System.DateTime ad_lastchangeddate;
        public System.DateTime lastchangeddate
        {
            get
            {
                return ad_lastchangeddate;
            }
            set
            {
                ad_lastchangeddate = value;
            }
        }
        int ad_dbflag;
        public int dbflag
        {
            get
            {
                return ad_dbflag;
            }
            set
            {
                ad_dbflag = value;
            }
        }
        #region Constructor
        /// <summary>
        /// The empty constructor leaves both Guids at Guid.Empty, all three dates at
        /// DateTime.MinValue and dbflag at zero.
        /// </summary>
        public AD_Staff()
        {

        }
        #endregion
    }
}
