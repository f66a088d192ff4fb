/*
 * A plain data holder whose public get/set properties carry a document's identifiers, audit
 * stamps, checkout/assignment, lock and version state, with no behaviour of its own.
 */
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    /// <summary>
    /// No setter validates its input, so every combination of values can be stored, and callers
    /// must keep related properties consistent.
    /// </summary>
    public class DocConflictDataModel
    {
        public System.Guid NewDocGuid { get; set; }

        public System.Guid lastsyncwith { get; set; }

        public System.Guid BidIdentifier { get; set; }

        public System.Guid LfrGuid { get; set; }

        public System.Guid DocumentIdentifier { get; set; }

        public System.Guid TabIdentifier { get; set; }

        public System.Guid TrialBalanceGuid { get; set; }

        public string IndexKey { get; set; }

        public string name { get; set; }

        public string title { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays null and is distinct from every Guid.
        /// </summary>
        public System.Guid? se_paid { get; set; }

        public short se_seq { get; set; }

        public string se_ruletype { get; set; }


        public short se_status { get; set; }


        public string ee_fileext { get; set; }

        public short doctype { get; set; }

        public string Password { get; set; }

        public bool locked { get; set; }

        public short rollforward { get; set; }



        public string ee_rffilepath { get; set; }

        public System.DateTime? dtcreated { get; set; }

        public System.Guid createdby { get; set; }

        /// <summary>
        /// Nothing here ties this flag to dtdeleted or deletedby, so they can disagree unless the
        /// code that fills them keeps them aligned.
        /// </summary>
        public bool deleted { get; set; }

        public System.DateTime? dtdeleted { get; set; }

        public System.Guid deletedby { get; set; }

        public System.DateTime? dtmodified { get; set; }

        public System.Guid modifiedby { get; set; }

        public System.Guid checkoutby { get; set; }

        public System.Guid checkoutlocation { get; set; }

        public System.Guid assignto { get; set; }

        public System.Guid signature { get; set; }
        public double version { get; set; }

        public int dbflag { get; set; }

        public System.Guid se_grouplinkid { get; set; }

        /// <summary>
        /// Code that reads or writes TB_ID still compiles, with only a warning, because the
        /// attribute is not marked as an error.
        /// </summary>
        [System.Obsolete("wm doesn't use")]
        public byte[] TB_ID { get; set; }

        public System.Guid? assigntolocation { get; set; }

        /// <summary>
        /// A nullable bool has three states, so null must be handled apart from false.
        /// </summary>
        public bool? freeze { get; set; }

        public System.DateTime? assigntodate { get; set; }

        public bool KT_OpenedAfterRF { get; set; }

        public System.Guid LiveEditor { get; set; }

    }
}
