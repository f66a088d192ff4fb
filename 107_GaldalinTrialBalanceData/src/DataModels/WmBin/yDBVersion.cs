/*
 * Carries descriptive data for one version entry: a numeric id, a name, a database name, a
 * description and an optional start and end time. Each property reads or writes its field
 * directly, so the class enforces no relationship between the values.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class yDBVersion
    {
        #region Private variables

        /// <summary>
        /// versionId is a plain int and reads as 0 until set.
        /// </summary>
        private int versionId;
        private string versionName;
        /// <summary>
        /// dtStart and dtEnd are nullable and set independently; nothing here requires dtEnd to
        /// fall after dtStart, and null stays distinct from DateTime.MinValue, which a non-nullable
        /// field would hold by default.
        /// </summary>
        private DateTime? dtStart;
        private string dbName;
        private DateTime? dtEnd;
        private string description;
        #endregion
        #region Public properties
        public  int VersionID
        {
            get
            {
                return versionId;
            }
            set
            {
                {
                    versionId = value;
                }
            }
        }
        public  string VersionName
        {
            get
            {
                return versionName;
            }
            set
            {
                {
                    versionName = value;
                }
            }
        }
        public  DateTime? DtStart
        {
            get
            {
                return dtStart;
            }
            set
            {
                {
                    dtStart = value;
                }
            }
        }
        public  string DBName
        {
            get
            {
                return dbName;
            }
            set
            {
                {
                    dbName = value;
                }
            }
        }
        public  DateTime? DtEnd
        {
            get
            {
                return dtEnd;
            }
            set
            {
                {
                    dtEnd = value;
                }
            }
        }
        public  string Description
        {
            get
            {
                return description;
            }
            set
            {
                {
                    description = value;
                }
            }
        }
        #endregion

    }
}
