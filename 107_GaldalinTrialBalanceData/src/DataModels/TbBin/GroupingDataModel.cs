/*
 * Holds one grouping record as a mutable set of auto-properties with no logic, validation or
 * defaults beyond the language's own.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class GroupingDataModel
    {

        /// <summary>
        /// TrialBalanceId is a long while the other ids are int, so copying it into an int
        /// overflows above int.MaxValue.
        /// </summary>
        public long TrialBalanceId { get; set; }
        public int Id { get; set; }
        public int GroupingListId { get; set; }
        /// <summary>
        /// String properties start as null when unset, and their length and content are not
        /// checked.
        /// </summary>
        public string FirstLevelIndex { get; set; }
        public string SecondLevelIndex { get; set; }
        public string Name { get; set; }
        public string GroupingIndex { get; set; }
        public short GroupingLevel { get; set; }
        public int Sequence { get; set; }
        /// <summary>
        /// The nullable properties read null when unset, so "no value" stays distinct from zero,
        /// while non-nullable ones like PropertyNum read 0.
        /// </summary>
        public int? AccountClassId { get; set; }
        public int? RatioClassId { get; set; }
        public short? FlipTypeId { get; set; }
        public int? FlipToGroupingId { get; set; }
        /// <summary>
        /// The flag properties are strings rather than bool, so any text is accepted.
        /// </summary>
        public string DoNotModifyFlag { get; set; }
        public short MappingTypeId { get; set; }
        public string CompanyOrFundCode { get; set; }
        public string FinancialStatementItemFlag { get; set; }
        public string DisplayAsLineItemInFinancialStatementFlag { get; set; }
        public string SendDataToTaxFlag { get; set; }
        public string TaxCodeIsOverrideFlag { get; set; }
        public string TaxCodeSupportDetailsFlag { get; set; }
        public int PropertyNum { get; set; }
        public int PageNumInTaxReturn { get; set; }
        public int LineNumInTaxReturn { get; set; }
        public short? VendorTypeId { get; set; }
        public string TaxSuffix { get; set; }
        public string WorkpaperReferenceLink { get; set; }
        public string DisabledFlag { get; set; }
        public string TaxGroup { get; set; }
        public string OptionCode { get; set; }
        /// <summary>
        /// An unset LastUpdated is DateTime.MinValue, not null.
        /// </summary>
        public DateTime LastUpdated { get; set; }

    }
}
