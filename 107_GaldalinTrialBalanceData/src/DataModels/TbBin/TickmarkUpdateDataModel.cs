/*
 * Plain property bag that pairs a tick mark with its location within one trial balance, plus a
 * last-updated timestamp.
 */
namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Tick mark update data model
    /// </summary>
    public class TickmarkUpdateDataModel
    {
        public long TrialBalanceIntId { get; set; }

        public int TickmarkIntId { get; set; }

        /// <summary>
        /// A free-form string that nothing here checks or limits.
        /// </summary>
        public string TickmarkLocation { get; set; }

        public System.DateTime LastUpdatedDtTm { get; set; }
    }
}
