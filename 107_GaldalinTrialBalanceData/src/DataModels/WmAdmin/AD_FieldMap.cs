/*
 * Holds three strings, a Guid, a DateTime and an int as get/set properties over private fields.
 * The properties have no validation, derived values or links between them, so each one is exactly
 * what a caller last assigned.
 */
#region Using Directives
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;
using System;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
#endregion

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class AD_FieldMap
    {
        System.Guid ad_guid;
        public System.Guid Guid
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
        string ad_admin_tablename;
        public string Admin_TableName
        {
            get
            {
                return ad_admin_tablename;
            }
            set
            {
                ad_admin_tablename = value;
            }
        }
        string ad_admin_fieldname;
        public string Admin_FieldName
        {
            get
            {
                return ad_admin_fieldname;
            }
            set
            {
                ad_admin_fieldname = value;
            }
        }
        /// <summary>
        /// Every field here takes the ad_ prefix, which is why this one reads ad_ad_fieldname while
        /// it backs AD_FieldName.
        /// </summary>
        string ad_ad_fieldname;
        public string AD_FieldName
        {
            get
            {
                return ad_ad_fieldname;
            }
            set
            {
                ad_ad_fieldname = value;
            }
        }
        System.DateTime ad_lastchangeddate;
        public System.DateTime LastChangedDate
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
        /// <summary>
        /// dbflag is passed through unchanged, and the class gives no meaning to any of its values.
        /// </summary>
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
        /// A new instance starts with null strings, Guid.Empty and DateTime.MinValue, so any code
        /// that reads the three names before they are set must allow for null.
        /// </summary>
        public AD_FieldMap()
        {

        }
        #endregion
    }
}
