/*
 * Holds one document record as a plain set of settable properties, with no behaviour of its own.
 */
using System;
using Galdalin.TrialBalance.Data.DataModels.Abstract;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class DocDataModel
    {
        /// <summary>
        /// Any code that reads or sets TrialBalanceId gets a build warning carrying this message.
        /// </summary>
        [System.Obsolete("wm has hard coded as 1234")]
        public string TrialBalanceId { get; set; }
        public Guid BinderId { get; set; }
        public Guid LfrGuid { get; set; }
        public Guid DocumentId { get; set; }
        public Guid TabId { get; set; }
        public Guid TrialBalanceGuid { get; set; }
        public string IndexKey { get; set; }
        public string name { get; set; }
        public string title { get; set; }
        /// <summary>
        /// Nullable, so it can hold null, unlike the non-nullable Guid fields, which default to
        /// Guid.Empty.
        /// </summary>
        public Guid? se_paid { get; set; }
        public short se_seq { get; set; }
        public string se_ruletype { get; set; }
        public short se_status { get; set; }
        public string ee_fileext { get; set; }
        public short doctype { get; set; }
        public string Password { get; set; }
        public bool locked { get; set; }
        public short rollforward { get; set; }
        public string ee_rffilepath { get; set; }
        public DateTime? dtcreated { get; set; }
        public Guid createdby { get; set; }
        public bool deleted { get; set; }
        public DateTime? dtdeleted { get; set; }
        public Guid deletedby { get; set; }
        public DateTime? dtmodified { get; set; }
        public Guid modifiedby { get; set; }
        public Guid? assigntolocation { get; set; }
        /// <summary>
        /// Nullable, so it has three states: true, false or null for not set.
        /// </summary>
        public bool? freeze { get; set; }
        public DateTime? assigntodate { get; set; }
        public Guid checkoutby { get; set; }
        public Guid checkoutlocation { get; set; }
        public Guid assignto { get; set; }
        public Guid signature { get; set; }
        public double version { get; set; }
        public int dbflag { get; set; }
        public Guid se_grouplinkid { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LastSyncFileModifiedDate { get; set; }
        public bool KT_OpenedAfterRF { get; set; }
        public Guid LiveEditor { get; set; }
        /// <summary>
        /// Sets nothing, so strings start null, Guids start as Guid.Empty, numbers start at zero,
        /// bools start false and nullable fields start null.
        /// </summary>
        public DocDataModel()
        {

        }
    }
}
