/*
 * Holds a table name, a short group number and an optional short level as plain get/set properties
 * with no checks between them.
 */
#region Using Directives
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
#endregion

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class BCPTable
    {
        string wm_tablename;
        public string TableName
        {
            get
            {
                return wm_tablename;
            }
            set
            {
                wm_tablename = value;
            }
        }
        short wm_bcpgroup;
        public short BcpGroup
        {
            get
            {
                return wm_bcpgroup;
            }
            set
            {
                wm_bcpgroup = value;
            }
        }
        /// <summary>
        /// Level is nullable, so "no level" is null, which is distinct from a level of 0. The
        /// explicit null initializer is the same as the default.
        /// </summary>
        short? wm_level = null;
        public short? Level
        {
            get
            {
                return wm_level;
            }
            set
            {
                wm_level = value;
            }
        }
        #region Constructor
        /// <summary>
        /// A new instance has a null TableName, a BcpGroup of 0 and a Level of null.
        /// </summary>
        public BCPTable()
        {

        }
        #endregion
    }
}
