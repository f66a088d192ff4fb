using System;

namespace Galdalin.TrialBalance.Data.Requests
{
    /// <summary>
    /// The Data request passed to the GroupingListUpdate BackgroundTask
    /// The purpose of the class is to update a Grouping List
    /// </summary>
    public class GroupingListUpdateDataRequest
    {
        /// <summary>
        /// TrialBalanceId
        /// </summary>
        public long TrialBalanceId { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// CreationYear
        /// </summary>
        public Int16 CreationYear { get; set; }

        /// <summary>
        /// M3Status
        /// </summary>
        public Int16 M3Status { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// SelectedGroupingListFlag
        /// </summary>
        public string SelectedGroupingListFlag { get; set; }

        /// <summary>
        /// Sequence
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// TaxEntityNumber
        /// </summary>
        public Int16 TaxEntityNumber { get; set; }

        /// <summary>
        /// VendorTypeId
        /// </summary>
        public Int16 VendorTypeId { get; set; }
    }
}
