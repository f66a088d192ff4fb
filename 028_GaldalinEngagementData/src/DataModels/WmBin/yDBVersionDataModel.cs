/*
 * Records one version entry: an integer VersionID, names for the version and its database, a
 * description, and optional start and end times. Every property is a direct get/set over its
 * private field, so instances are plain carriers with no validation or shared state.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    using PostSharp;

    public class yDBVersionDataModel
    {
        private int _VersionID;
        private string _VersionName;
        /// <summary>
        /// Nullable start and end times let a version be stored with either bound missing. Reading
        /// .Value on a null one throws InvalidOperationException.
        /// </summary>
        private Nullable<System.DateTime> _dtstart;
        private string _DBName;
        /// <summary>
        /// Each setter stores its value on its own, so the order of DtStart and DtEnd is not
        /// enforced here.
        /// </summary>
        private Nullable<System.DateTime> _dtend;
        private string _Description;

        public int VersionID
        {
            get
            {
                return this._VersionID;
            }
            set
            {
                this._VersionID = value;
            }
        }
        public string VersionName
        {
            get
            {
                return this._VersionName;
            }
            set
            {
                this._VersionName = value;
            }
        }
        public Nullable<System.DateTime> DtStart
        {
            get
            {
                return this._dtstart;
            }
            set
            {
                this._dtstart = value;
            }
        }
        public String DBName
        {
            get
            {
                return this._DBName;
            }
            set
            {
                this._DBName = value;
            }
        }
        public Nullable<System.DateTime> DtEnd
        {
            get
            {
                return this._dtend;
            }
            set
            {
                this._dtend = value;
            }
        }
        public String Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
    }
}
