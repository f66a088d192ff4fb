/*
 * Holds a firm's record: two Guids, name, URL, a customer id, a nullable status, creation and
 * last-change times, the Guid of whoever last modified it, and a nullable group code. Each
 * property is a plain getter and setter over a private field, with no validation or shared state.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Recording;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// Firm class
    /// </summary>
    public class Firm
    {
        private Guid firmGuid;
        public Guid firmguid { get { return firmGuid; } set { firmGuid = value; } }

        private Guid lfrGuid;
        public Guid lfrguid { get { return lfrGuid; } set { lfrGuid = value; } }

        /// <summary>
        /// The public name differs from the field name: FirmName reads and writes the field name.
        /// </summary>
        private string name;
        public string FirmName { get { return name; } set { name = value; } }

        private string url;
        public string FirmUrl { get { return url; } set { url = value; } }

        private string custId;
        public string custid { get { return custId; } set { custId = value; } }

        private short? firmStatus;
        public short? firmstatus { get { return firmStatus; } set { firmStatus = value; } }

        /// <summary>
        /// Both DateTime fields are non-nullable, so if they are never assigned they hold
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime dtCreated;
        public DateTime dtcreated { get { return dtCreated; } set { dtCreated = value; } }

        private DateTime lastChangedDate;
        public DateTime lastchangeddate { get { return lastChangedDate; } set { lastChangedDate = value; } }

        private Guid modifiedBy;
        public Guid modifiedby { get { return modifiedBy; } set { modifiedBy = value; } }

        private int? groupCode;
        public int? GroupCode { get { return groupCode; } set { groupCode = value; } }
    }
}
