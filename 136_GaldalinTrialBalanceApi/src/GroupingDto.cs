/*
 * Carries one grouping's fields to API callers. Identity rests on three ids, not on all fields.
 */
using System;

namespace Galdalin.TrialBalance.Api
{
    public class GroupingDto
    {
        public int GroupingIntId { get; set; }
        public int GroupingListIntId { get; set; }
        public string FirstLevelIndex { get; set; }
        public string SecondLevelIndex { get; set; }
        public String Name { get; set; }
        public string GroupingIndex { get; set; }
        public short GroupingLevel { get; set; }
        public int Sequence { get; set; }
        public int AccountClassIntId { get; set; }
        public int? RatioClassIntId { get; set; }
        public short? FlipTypeIntId { get; set; }
        public int? FlipToGroupingIntId { get; set; }
        public bool DoNotModifyFlag { get; set; }
        public short MappingTypeIntId { get; set; }
        public string CompanyOrFundCodez { get; set; }
        public bool FinancialStatementItemFlg { get; set; }
        public bool DisplayAsLineItemInFinancialStatementFlg { get; set; }
        public bool SendDataToTaxFlg { get; set; }
        public bool TaxCodeIsOverrideFlg { get; set; }
        public bool TaxCodeSupportDetailsFlg { get; set; }
        public int PropertyNum { get; set; }
        public int PageNumInTaxReturn { get; set; }
        public int LineNumInTaxReturn { get; set; }
        public short? VendorTypeIntID { get; set; }
        public string TaxSuffix { get; set; }
        public string WorkpaperReferenceLink { get; set; }
        public bool DisabledFlg { get; set; }
        public string TaxGroup { get; set; }
        public string OptionCode { get; set; }

        /// <summary>
        /// Two instances are equal only when their runtime types match exactly and GroupingIntId,
        /// GroupingListIntId and GroupingLevel all agree. Name, the tax settings and every other
        /// field are ignored. The exact type check means a subclass instance never equals a
        /// GroupingDto, and it ensures the cast below never yields null.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            GroupingDto other = obj as GroupingDto;

            if (GroupingIntId == other.GroupingIntId && GroupingListIntId == other.GroupingListIntId && GroupingLevel == other.GroupingLevel)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // XORs the same three values Equals compares, so equal objects get equal hashes.
            // Example: ids 5 and 3 with level 1 give 5^3=6, then 6^1=7. Swapping the two ids also
            // gives 7.
            return (GroupingIntId ^ GroupingListIntId ^ GroupingLevel).GetHashCode();
        }

        public override string ToString()
        {
            // A null part concatenates as empty, and Trim drops the leftover space.
            // FirstLevelIndex null with Name "Cash" yields "Cash".
            return (FirstLevelIndex + " " + Name).Trim();
        }
    }
}
