/*
 * Stores one record of an application name, a version string, an optional start and end time, a
 * description and an optional numeric ID, each as a plain read-write property with no checks.
 */
using System;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class yDBAppVersion
    {

        private string _AppName;
        private string _AppVersion;
        /// <summary>
        /// Both times are nullable, so either may stay unset, and nothing here requires DtStart to
        /// come before DtEnd.
        /// </summary>
        private DateTime? _DtStart;
        private DateTime? _DtEnd;
        private string _Descrption;
        /// <summary>
        /// Nullable, so a record can exist without an ID, and null stays distinct from zero.
        /// </summary>
        private int? _VersionID;

        public string AppName
        {
			
            get { return _AppName; }
            set { _AppName = value; }
        }

        public string AppVersion
        {
            get { return _AppVersion; }
            set { _AppVersion = value; }
        }


        public DateTime? DtStart
        {
            get { return _DtStart; }
            set { _DtStart = value; }
        }


        public DateTime? DtEnd
        {
            get { return _DtEnd; }
            set { _DtEnd = value; }
        }


        public string Descrption
        {
            get { return _Descrption; }
            set { _Descrption = value; }
        }


        public int? VersionID
        {
            get { return _VersionID; }
            set { _VersionID = value; }
        }

    }

}
