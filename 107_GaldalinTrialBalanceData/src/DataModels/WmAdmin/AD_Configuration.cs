/*
 * Holds one configuration record as eight get/set properties. Each property reads and writes its
 * own private field with no checks, conversion or events. No property reads or changes another, so
 * callers can set them in any order. Any value left unset keeps its language default until it is
 * assigned.
 */
#region Using Directives
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;
using System;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
#endregion

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// The class adds no equality logic, so two instances with the same values still compare
    /// unequal unless a caller compares the fields itself.
    /// </summary>
    public class AD_Configuration
    {
        System.Guid ad_guid;
        public System.Guid ConfigurationGuid
        {
            get
            {
                return ad_guid;
            }
            set
            {
                ad_guid = value;
            }
        }
        string ad_groupname;
        public string GroupName
        {
            get
            {
                return ad_groupname;
            }
            set
            {
                ad_groupname = value;
            }
        }
        System.Guid ad_groupguid;
        public System.Guid GroupGuid
        {
            get
            {
                return ad_groupguid;
            }
            set
            {
                ad_groupguid = value;
            }
        }
        /// <summary>
        /// LastImportedDateTime and lastchangeddate are stored separately, and setting one never
        /// updates the other.
        /// </summary>
        System.DateTime ad_lastimportdatetime;
        public System.DateTime LastImportedDateTime
        {
            get
            {
                return ad_lastimportdatetime;
            }
            set
            {
                ad_lastimportdatetime = value;
            }
        }
        /// <summary>
        /// The field is a 16-bit short, holding -32768 to 32767. Putting an int into it needs an
        /// explicit cast, which wraps an out-of-range value when unchecked and throws
        /// OverflowException when checked.
        /// </summary>
        short ad_rightsgroupid;
        public short rightsgroupid
        {
            get
            {
                return ad_rightsgroupid;
            }
            set
            {
                ad_rightsgroupid = value;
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
        string ad_domainname;
        public string DomainName
        {
            get
            {
                return ad_domainname;
            }
            set
            {
                ad_domainname = value;
            }
        }
        #region Constructor
        /// <summary>
        /// The empty constructor leaves every default in place: both Guids are Guid.Empty, both
        /// dates are DateTime.MinValue, GroupName and DomainName are null, and the numeric fields
        /// are zero.
        /// </summary>
        public AD_Configuration()
        {

        }
        #endregion
    }
}
