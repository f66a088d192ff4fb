/*
 * Holds one binder package record as plain get/set properties with no logic, so every value stays
 * at its type default until a caller assigns it.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmBin {
    using System;


    public class BinderSE
    {
        public Guid BinderId { get; set; }
        public Guid lfrguid { get; set; }
        public Guid packageguid { get; set; }
        public double packageversion { get; set; }
        /// <summary>
        /// Nullable, so a record can have no published date; nothing here ties it to publishflag.
        /// </summary>
        public DateTime? publisheddate { get; set; }
        public bool publishflag { get; set; }
        public Guid basepackageguid { get; set; }
        public string basepackagename { get; set; }
        public bool buildmode { get; set; }
        public string firmname { get; set; }
        public string packagename { get; set; }
        public string publishedbyname { get; set; }
        public double sysfileversion { get; set; }
        public Guid packagesignature { get; set; }
        public Guid updateby { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public short dbflag { get; set; }

        /// <summary>
        /// The empty constructor allows parameterless creation, for example with object
        /// initializers.
        /// </summary>
        public BinderSE() {}
    }
}
