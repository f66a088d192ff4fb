/*
 * Stores one version record: an integer ID, a name, a database name, an optional start and end
 * time and a description, each as a plain read-write property with no validation.
 */
using System;
using System.ComponentModel;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class yDBVersion
    {

        /// <summary>
        /// Unlike VersionID in yDBAppVersion, this is a non-nullable int, so a new instance reads 0
        /// until it is set.
        /// </summary>
        private int _VersionID;
        private string _VersionName;
        private DateTime? _DtStart;
        private string _DBName;
        /// <summary>
        /// Either time may stay null, and setting one never checks or changes the other.
        /// </summary>
        private DateTime? _DtEnd;
        private string _Description;

        public int VersionID
        {
            get { return _VersionID; }
            set { _VersionID = value; }
        }

        public string VersionName
        {
            get { return _VersionName; }
            set { _VersionName = value; }
        }


        public DateTime? DtStart
        {
            get { return _DtStart; }
            set { _DtStart = value; }
        }


        public string DBName
        {
            get { return _DBName; }
            set { _DBName = value; }
        }


        public DateTime? DtEnd
        {
            get { return _DtEnd; }
            set { _DtEnd = value; }
        }


        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

    }
}
