/*
 * Looks up tax rules for trial-balance groupings. SubGroupLimitsForTax reads a grouping list's tax
 * type through the access data layer and maps it to a tax country. For certain first-level index
 * ranges it then counts the existing subgroups against a fixed limit, reporting that limit and a
 * description. TaxModelService builds a GroupTaxModel for a grouping by translating the stored
 * vendor id and caching vendor tax-year rows per creation year, which it does only for MELRILIX
 * lists. It then matches a row by client type and first-level index. GetTaxModel reads that cache
 * directly, so LoadMelrilixTaxDataModels must run first for the same year; GetGroupTaxModel keeps
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.TbData;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Tax
{
    public class Constants
    {
        public static class AoptxVendorType
        {
            public const short NonTax = 0;
            public const short MELRILIX = 1;
            public const short GoSystem = 2;
            public const short Lacerte = 3;
            public const short Canada = 4;
            public const short Australia = 5;
            public const short UltraTax = 6;
        }

        public static class M3Status
        {
            public const short NotEligible = 0;
            public const short EligibleAndSelected = 1;
            public const short Eligible = 2;
        }
    }

    internal static class SubGroupLimitsForTax
    {
        /// <summary>
        /// Same check as the overload below, but the limit and description it finds are thrown
        /// away, leaving only the true/false answer.
        /// </summary>
        public static bool VerifySubGroupForTaxGrouping(string sGroupingListId, string sRootId1, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            int subGrpLimit = 0;
            string taxGrpErrDesc = String.Empty;

            return VerifySubGroupForTaxGrouping(sGroupingListId, sRootId1, ref subGrpLimit, ref taxGrpErrDesc, trialBalanceIntId, accessDataLayer);

        }

        /// <summary>
        /// Reads "iTax" from the first row of the first table that the data layer returns. An empty
        /// result yields NonTax. The dataset is disposed by the using block once the value is read.
        /// </summary>
        private static TaxType GetTaxType(string sGroupingListId, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            TaxType tx = TaxType.NonTax;
            using (var dsGroupingList = Galdalin.TrialBalance.Data.DAL_AccountGroupings.DAL_GetGroupingListTax(sGroupingListId, trialBalanceIntId, accessDataLayer))
            {
                if (dsGroupingList.Tables[0].Rows.Count > 0)
                {
                    tx = (TaxType)Convert.ToInt32(dsGroupingList.Tables[0].Rows[0]["iTax"]);
                }
            }
            return tx;
        }

        /// <summary>
        /// Returns true only when the index falls in a limited range for this tax type and the
        /// group already holds at least that many subgroups. subGrpLimit and taxGrpErrDesc are
        /// rewritten only when a type-specific helper runs, and the helper resets them to 0 and
        /// empty even when it returns false. On every other path they keep the caller's values.
        /// </summary>
        public static bool VerifySubGroupForTaxGrouping(string sGroupingListId, string firstLevelIndex, ref int subGrpLimit, ref string taxGrpErrDesc, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            var aootx = new AOPTX();
            var iTax = GetTaxType(sGroupingListId, trialBalanceIntId, accessDataLayer);
            var taxCountry = aootx.GetTaxCountry((int)iTax);

            switch (taxCountry)
            {
                case AOPTX.TaxCountry.USATax:
                    // Within the USA country, NonTax and Canada return false explicitly. Any tax
                    // type not listed here falls through to the final return false.
                    switch (iTax)
                    {
                        case TaxType.NonTax:
                            return false;
                        case TaxType.Canada:
                            return false;
                        case TaxType.CCorp:
                            if (VerifySubGroupForCCorp(sGroupingListId, firstLevelIndex, out subGrpLimit, out taxGrpErrDesc, trialBalanceIntId, accessDataLayer))
                            {
                                return true;
                            }
                            break;
                        case TaxType.SCorp:
                        case TaxType.Partner:
                            if (VerifySubGroupForScorpOrPartner(sGroupingListId, firstLevelIndex, out subGrpLimit, out taxGrpErrDesc, trialBalanceIntId, accessDataLayer))
                            {
                                return true;
                            }
                            break;
                        case TaxType.Individual:
                            if (VerifySubGroupForIndividual(sGroupingListId, firstLevelIndex, out subGrpLimit, out taxGrpErrDesc, trialBalanceIntId, accessDataLayer))
                            {
                                return true;
                            }
                            break;
                    }
                    break;
                case AOPTX.TaxCountry.AUSTax:
                    // The range test relies on the numeric order of TaxType, with both ends
                    // inclusive, so every Australian type must sit between Aus_NotForProfit and
                    // Aus_SuperFund.
                    if (((int)iTax >= (int)TaxType.Aus_NotForProfit && (int)iTax <= (int)TaxType.Aus_SuperFund))
                    {
                        if (VerifySubGroupForAusTax(sGroupingListId, firstLevelIndex, out subGrpLimit, out taxGrpErrDesc, trialBalanceIntId, accessDataLayer))
                        {
                            return true;
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Each Verify helper follows one pattern: pick the first matching index range, set its
        /// limit and description, then compare the subgroup count against the limit. For example,
        /// "470.05" lies in "470.01".."470.99" and gives limit 29, so with 29 subgroups already
        /// present the result is true. An index outside every range never reaches the database,
        /// because of the &amp;&amp; short-circuit, and returns false with limit 0.
        /// </summary>
        private static bool VerifySubGroupForAusTax(string sGroupingListId, string firstLevelIndex, out int subGrpLimit, out string taxGrpErrDesc, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            bool blnRes = false;
            subGrpLimit = 0;
            taxGrpErrDesc = String.Empty;
            // The comparison is ordinal, not numeric. "402.5" lies inside "402.01".."402.99"
            // because '5' sorts between '0' and '9'. "402.999" lies outside because a longer
            // string with an equal prefix sorts after "402.99".
            if (CheckStringBetween(firstLevelIndex, "402.01", "402.99"))
            {
                taxGrpErrDesc = "Other rental related income";
                subGrpLimit = 3;
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "470.01", "470.99"))
            {
                subGrpLimit = 29;
                taxGrpErrDesc = "Sundry rental expenses";
                blnRes = true;
            }

            if (blnRes && (AoDB.GetNumberSubGroupInGroup(accessDataLayer, sGroupingListId, firstLevelIndex, trialBalanceIntId) >= subGrpLimit))
            {
                return true;
            }
            return false;
        }

        private static bool VerifySubGroupForIndividual(string sGroupingListId, string firstLevelIndex, out int subGrpLimit, out string taxGrpErrDesc, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            bool blnRes = false;
            subGrpLimit = 0;
            taxGrpErrDesc = String.Empty;

            // The ranges are tested in order and the first match wins. Two ranges share the
            // description "Other Income" but differ in limit: C06 gives 2 and F10 gives 3.
            if (CheckStringBetween(firstLevelIndex, "C06.01", "C06.99"))
            {
                subGrpLimit = 2;
                taxGrpErrDesc = "Other Income";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "C39.01", "C39.99"))
            {
                subGrpLimit = 2;
                taxGrpErrDesc = "Other Costs";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "C27.01", "C27.99"))
            {
                subGrpLimit = 29;
                taxGrpErrDesc = "Other Expenses";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "E18.01", "E18.99"))
            {
                subGrpLimit = 29;
                taxGrpErrDesc = "Other Rental R/E Deductions";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "F34.01", "F34.99"))
            {
                subGrpLimit = 29;
                taxGrpErrDesc = "Other Farm Expenses";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "F10.01", "F10.99"))
            {
                subGrpLimit = 3;
                taxGrpErrDesc = "Other Income";
                blnRes = true;
            }

            if (blnRes && (AoDB.GetNumberSubGroupInGroup(accessDataLayer, sGroupingListId, firstLevelIndex, trialBalanceIntId) >= subGrpLimit))
            {
                return true;
            }
            return false;
        }

        private static bool VerifySubGroupForScorpOrPartner(string sGroupingListId, string firstLevelIndex, out int subGrpLimit, out string taxGrpErrDesc, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            bool blnRes = false;
            subGrpLimit = 0;
            taxGrpErrDesc = String.Empty;

            // With ordinal comparison, multi-letter suffixes also fall in "816A".."816Z". Both
            // "816B" and "816AB" match this first branch and get limit 17.
            if (CheckStringBetween(firstLevelIndex, "816A", "816Z"))
            {
                subGrpLimit = 17;
                taxGrpErrDesc = "Other Form 8825 Deductions";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "816AA", "816CU"))
            {
                subGrpLimit = 17;
                taxGrpErrDesc = "Other Form 8825 Deductions";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "F34.01", "F34.99"))
            {
                subGrpLimit = 29;
                taxGrpErrDesc = "Other Farm Expenses";
                blnRes = true;
            }

            if (blnRes && (AoDB.GetNumberSubGroupInGroup(accessDataLayer, sGroupingListId, firstLevelIndex, trialBalanceIntId) >= subGrpLimit))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// C-corporation variant. Rental deductions under R16 allow 17 subgroups and farm expenses
        /// under F34 allow 29.
        /// </summary>
        private static bool VerifySubGroupForCCorp(string sGroupingListId, string firstLevelIndex, out int subGrpLimit, out string taxGrpErrDesc, int trialBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer accessDataLayer)
        {
            bool blnRes = false;
            subGrpLimit = 0;
            taxGrpErrDesc = String.Empty;

            if (CheckStringBetween(firstLevelIndex, "R16.01", "R16.99"))
            {
                subGrpLimit = 17;
                taxGrpErrDesc = "Other Rental Deductions";
                blnRes = true;
            }
            else if (CheckStringBetween(firstLevelIndex, "F34.01", "F34.99"))
            {
                subGrpLimit = 29;
                taxGrpErrDesc = "Other Farm Expenses";
                blnRes = true;
            }

            if (blnRes && (AoDB.GetNumberSubGroupInGroup(accessDataLayer, sGroupingListId, firstLevelIndex, trialBalanceIntId) >= subGrpLimit))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both bounds are inclusive and compared character by character by code value.
        /// CompareOrdinal orders a null string before any non-null string, so a null index fails
        /// the lower bound and returns false.
        /// </summary>
        private static bool CheckStringBetween(string verifyString, string startIndex, string endIndex)
        {
            if ((string.CompareOrdinal(verifyString, startIndex) >= 0))
            {
                return ((string.CompareOrdinal(verifyString, endIndex) <= 0));
            }
            else
            {
                return false;
            }
        }
    }

    public class TaxModelService : ITaxModelService
    {
        private readonly IWrapAOPTX _aoptx;
        /// <summary>
        /// Keyed by grouping-list CreationYear and shared by all lists of that year. Only MELRILIX
        /// lists add entries, and an entry is never replaced once added.
        /// </summary>
        private readonly Dictionary<int, List<MELRILIXTaxDataModel>> _taxDataModels = new Dictionary<int, List<MELRILIXTaxDataModel>>();

        public TaxModelService(IWrapAOPTX aoptx)
        {
            _aoptx = aoptx;
        }

        /// <summary>
        /// The tax model is loaded before it is looked up, because GetTaxModel indexes the cache
        /// without checking for the key. When no model matches, or the list is not MELRILIX, an
        /// empty GroupTaxModel is returned.
        /// </summary>
        public GroupTaxModel GetGroupTaxModel(GroupingListDataModel groupingList, GroupingDataModel grouping)
        {
            if (groupingList == null) throw new ArgumentNullException("groupingList");
            if (grouping == null) throw new ArgumentNullException("grouping");

            LoadMelrilixTaxDataModels(groupingList);

            var tm = new GroupTaxModel();
            var taxModel = GetTaxModel(groupingList, grouping);

            if (taxModel != null)
            {
                tm.SendToTaxOption = _aoptx.GetSendToTaxOption(taxModel);
                int optionCodeId;
                // A non-numeric or empty OptionCodeId becomes 0. For example, "12" gives 12, while
                // "" or "A1" gives 0.
                if (!int.TryParse(taxModel.OptionCodeId, out optionCodeId)) optionCodeId = 0;
                tm.OptionCodeId = optionCodeId;
            }

            return tm;
        }

        /// <summary>
        /// The stored vendor ids use a different numbering from the AOPTX vendor constants. For
        /// example, stored 1 maps to Lacerte (3) and stored 2 maps to MELRILIX (1). Null input, a null
        /// id and unknown ids all map to NonTax.
        /// </summary>
        public virtual int TranslateVendorIdToAoptxVendorId(GroupingListDataModel groupingList)
        {
            if (groupingList == null) return Constants.AoptxVendorType.NonTax;
            if (groupingList.VendorTypeId == null) return Constants.AoptxVendorType.NonTax;

            switch (groupingList.VendorTypeId)
            {
                case 1:
                    return Constants.AoptxVendorType.Lacerte;
                case 2:
                    return Constants.AoptxVendorType.MELRILIX;
                case 3:
                    return Constants.AoptxVendorType.GoSystem;
                case 4:
                    return Constants.AoptxVendorType.Canada;
                case 5:
                    return Constants.AoptxVendorType.Australia;
                case 6:
                    return Constants.AoptxVendorType.UltraTax;
            }

            return Constants.AoptxVendorType.NonTax;
        }

        public virtual void LoadMelrilixTaxDataModels(GroupingListDataModel groupingList)
        {
            // groupingList must not be null here, since CreationYear is read at once. A year
            // already present returns early, so each year's vendor table is fetched only once per
            // service instance.
            if (_taxDataModels.ContainsKey(groupingList.CreationYear))
            {
                return;
            }

            var vendorTypeId = TranslateVendorIdToAoptxVendorId(groupingList);
            // The literal 1 is the AOPTX MELRILIX value. Only MELRILIX lists fetch and cache vendor
            // year data. Every other vendor caches nothing, and GetTaxModel returns null for them.
            if (1 == vendorTypeId) // Constants.AoptxVendorType.MELRILIX
            {
                // The rows are copied into a list once, so later calls filter that list rather
                // than the source sequence. The ContainsKey check above keeps Add from meeting a
                // duplicate year.
                _taxDataModels.Add(groupingList.CreationYear, _aoptx.GetVendorTaxYearTable(groupingList.CreationYear).ToList());
            }
        }

        public virtual MELRILIXTaxDataModel GetTaxModel(GroupingListDataModel groupingList, GroupingDataModel grouping)
        {
            if (TranslateVendorIdToAoptxVendorId(groupingList) != Constants.AoptxVendorType.MELRILIX) return null;
            // Throws KeyNotFoundException if LoadMelrilixTaxDataModels has not cached this year.
            // Callers other than GetGroupTaxModel must call it first.
            var taxDataModels = _taxDataModels[groupingList.CreationYear];
            if (!taxDataModels.Any()) return null;

            // Rows are first narrowed to the list's tax entity, then the first row whose AOCode
            // equals the grouping's FirstLevelIndex is returned, or null if none does.
            var taxModels = taxDataModels.Where(tm => tm.ClientTypeUid == groupingList.TaxEntityNumber).ToList();

            return taxModels.Where(tm => tm.AOCode == grouping.FirstLevelIndex).FirstOrDefault();
        }
    }
}
