/*
 * Maps trial-balance groups to tax vendor data. It looks up tax lines for a vendor year, rewrites
 * quick link codes between root and per-property forms, picks send-to-tax bins, decides whether M3
 * applies, and builds option-code DataSets. Each data method opens Context.Instance in a using
 * block and reads tax vendor or trial balance entities through it. The static quick link code
 * methods read no stored data: GetPropertyQuikLinkCode(ITaxLineEntity, ...) expands a root code
 * into a property-specific code, and the (int, string) overload collapses such a code back to its
 * root. The M3 update path checks IsM3Applicable and M3Status before reading a group's default M3
 * type and sending an update request. Only AoptxMdbPath touches the file system, through the
 * injected IWrapFileSystem.
 */
namespace Galdalin.TrialBalance.BL.Tax
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using PostSharp.Patterns.Contracts;

    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Models.Integration;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Infrastructure.Enums;

    public class AOPTX
    {
        /// <summary>
        /// Roots to which lineNumTaxReturn is added when building property codes. Each root and its
        /// outOfRange limit below end at the top of the 400, 500 or 600 block, for example 482 + 17
        /// = 499 and 570 + 29 = 599.
        /// </summary>
        private const int CcorpRentalQuikLinkCodeRoot = 482;
        private const int ScorpRentalQuikLinkCodeRoot = 482;
        private const int PartnershipOtherFormDeductionsQuikLinkCodeRoot = 483;
        private const int ExemptRentalQuikLinkCodeRoot = 470;
        private const int FarmQuikLinkCodeRoot = 570;
        private const int BusinessQuikLinkCodeRoot = 670;
        private const int AusOtherRentalQuikLinkCodeRoot = 402;
        private const int AusSundryRentalExpenseQuikLinkCodeRoot = 470;

        /// <summary>
        /// Bin a group's amounts go to. GetSendToTaxOption picks 1, 2 or 3 from the tax line, and
        /// GetSendToTax returns ZGroup for group index "Z".
        /// </summary>
        public enum SendToTaxOption
        {
            SendToTax1 = 1,
            SendToTax2 = 2,
            SendToTax3 = 3,
            ZGroup = 4,
            // Named by 019's group models and numbered nowhere in the tree: 0 collides with no other member.
            NotSendToTax = 0,
            // Named by 129's group properties (the sub-group sends to tax as its parent does, or as specified) and
            // numbered nowhere in the tree: 5 and 6 collide with no other member.
            Parent = 5,
            Specify = 6,
            // Alias by which 129's group properties name the option above.
            None = NotSendToTax
        }

        /// <summary>
        /// Country returned by GetTaxCountry from a tax entity number; NONTax covers every number
        /// outside the three country ranges.
        /// </summary>
        public enum TaxCountry
        {
            NONTax = 0,
            USATax = 1,
            CanTax = 2,
            AUSTax = 3
        }

        /// <summary>
        /// Vendor ids, cast to short when matched against grouping list VendorTypeId;
        /// GetM3TaxGroupingList looks only for FastTax lists.
        /// </summary>
        public enum TaxVendor
        {
            Usa = 1,
            FastTax = 2,
            Lacerte = 3,
            Can = 4,
            Aus = 5
        }

        #region Column Names (Constants)

        public const string AoptxFileName = "AOPTX.mdb";

        #endregion Column Names (Constants)

        #region Private

        /// <summary>
        /// Used only by AoptxMdbPath to combine paths and copy the database file.
        /// </summary>
        private readonly IWrapFileSystem _fileSystem;

        #endregion Private

        public AOPTX(IWrapFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Uses the concrete FileSystemWrapper; the other constructor accepts any IWrapFileSystem.
        /// </summary>
        public AOPTX() : this(new FileSystemWrapper())
        {
        }

        /// <summary>
        /// Returns true and fills groupIndex and detail when a line of the vendor year matches the
        /// code and entity exactly. Otherwise it retries with the part before the dot plus ".00".
        /// For example, "482.03" falls back to "482.00". On the fallback, true needs both a match
        /// and Detail set.
        /// </summary>
        public bool IsTaxLineQuikLinkCodeExist(string quikLinkCode, int taxEntityId, int taxVendorId, string twoDigitTaxYear,
            out string groupIndex, out bool detail)
        {
            using (IContext context = Context.Instance)
            {
                // twoDigitTaxYear is turned into a four-digit year by adding 2000, so "21" selects
                // 2021. First throws InvalidOperationException when the vendor has no such year.
                var taxVendorYear = context.GetTaxVendor((short)taxVendorId).Years.First(vy => vy.Year == int.Parse(twoDigitTaxYear) + 2000);

                var taxLine = taxVendorYear.Lines.FirstOrDefault(l => l.QuikLinkCode == quikLinkCode
                                                                  && l.TaxEntityId == taxEntityId);
                if (taxLine == null)
                {
                    // Try first with the .00 in between
                    quikLinkCode = quikLinkCode.Substring(0, quikLinkCode.IndexOf('.')) + ".00";

                    taxLine = taxVendorYear.Lines.FirstOrDefault(l => l.QuikLinkCode == quikLinkCode
                                                                  && l.TaxEntityId == taxEntityId);
                    // detail here only tells whether the fallback line exists, while the return
                    // value also requires that line's Detail flag.
                    detail = taxLine != null;
                    groupIndex = taxLine?.Index;
                    return taxLine != null && taxLine.Detail;
                }
                detail = taxLine.Detail;
                groupIndex = taxLine.Index;
            }
            return true;
        }
        /// <summary>
        /// Looks a line up by Index instead of quick link code. There is no fallback: missing lines
        /// give false, a null groupIndex and detail false.
        /// </summary>
        public bool IsTaxLineIndexExist(string taxLineNumber, int taxEntityId, int taxVendorId, string twoDigitTaxYear,
            out string groupIndex, out bool detail)
        {
            using (IContext context = Context.Instance)
            {
                var taxVendorYear = context.GetTaxVendor((short)taxVendorId).Years.First(vy => vy.Year == int.Parse(twoDigitTaxYear) + 2000);
                var taxLine = taxVendorYear.Lines.FirstOrDefault(l => l.Index == taxLineNumber
                                                                  && l.TaxEntityId == taxEntityId);
                detail = taxLine != null && taxLine.Detail;
                groupIndex = taxLine?.Index;
                return taxLine != null;
            }
        }

        #region QuikLinkCode Generation
        /// <summary>
        /// This function parses the Taxline quick link code to add the property number in certain cases
        /// Certain Rental or Farm Groups it returns (QLC without Property Number) + '.AA' <Property Number>
        /// </summary>
        /// <param name="taxLine">Taxline object</param>
        /// <param name="lineNumTaxReturn">PropertyLineNumTaxReturn from the PropertyType table</param>
        /// <param name="isProperty">False if the Taxline quick link does not correspond to a Rental or a Farm Group</param>
        /// <param name="outOfRange">True if the LineNumTaxReturn and PropertyNumber combinations do not match the tax vendor group range</param>
        /// <returns></returns>
        public static string GetPropertyQuikLinkCode(Galdalin.TrialBalance.BL.Entities.ITaxLineEntity taxLine, int lineNumTaxReturn, out bool isProperty, out bool outOfRange)
        {
            // Both outputs start false so the default branch, which may return without a sub-call,
            // leaves them defined.
            isProperty = false;
            outOfRange = false;

            // Property type "R", "F" or "B" picks the rental, farm or business builder. Any other
            // value is treated as no property type.
            switch (taxLine.PropertyType)
            {
                case "R":
                    return GetRentalPropertyQuikLinkCode(taxLine, lineNumTaxReturn, out isProperty, out outOfRange);

                case "F":
                    return GetFarmPropertyQuikLinkCode(taxLine, lineNumTaxReturn, out isProperty, out outOfRange);

                case "B":
                    return GetBusinessPropertyQuikLinkCode(taxLine, lineNumTaxReturn, out isProperty, out outOfRange);

                default:
                    // Default to property type set to none.
                    var qlc = GaldalinConvert.ToInt32(taxLine.QuikLinkCode.Substring(0, 3));
                    // Only rentals are handled when the property type is not set. A rental
                    // property code is built only when lineNumTaxReturn is not 0.
                    if (qlc >= 400 && qlc <= 499) // All Rental Groups
                    {
                        // If lineNumTaxReturn = 0, then property assignment was not defined
                        if (lineNumTaxReturn != 0)
                        {
                            return GetRentalPropertyQuikLinkCode(taxLine, lineNumTaxReturn, out isProperty, out outOfRange);
                        }
                    }

                    break;
            }

            // Reached for non-rental codes, or rental codes with lineNumTaxReturn 0, and returns
            // the code unchanged with both flags false.
            return taxLine.QuikLinkCode;
        }

        private static string GetRentalPropertyQuikLinkCode(Galdalin.TrialBalance.BL.Entities.ITaxLineEntity taxLine, int lineNumTaxReturn, out bool isProperty, out bool outOfRange)
        {
            isProperty = false;
            outOfRange = false;

            // If the quick linkcode is a rental code (400-499) AND line num is related to a sub-group, then create new quicklink code
            var qlc = GaldalinConvert.ToInt32(taxLine.QuikLinkCode.Substring(0, 3));

            // Non-rental codes and a lineNumTaxReturn of 0 (no property assignment) leave the code
            // as it is, with isProperty false.
            if (!(qlc >= 400 && qlc <= 499) || lineNumTaxReturn == 0)
            {
                return taxLine.QuikLinkCode;
            }

            switch (taxLine.TaxEntityId)
            {
                case 1: // C-Corp
                    // Beyond 17 the sum would pass 499 (482 + 18 = 500), which is what outOfRange
                    // reports. The code is still built and returned.
                    outOfRange = lineNumTaxReturn > 17;
                    qlc = CcorpRentalQuikLinkCodeRoot + lineNumTaxReturn;
                    break;
                case 2: // Use 482 For both S-Corps and C-Corps
                    outOfRange = lineNumTaxReturn > 17;
                    qlc = ScorpRentalQuikLinkCodeRoot + lineNumTaxReturn;
                    break;
                case 3: // Use 483 for Partnership with Other Forms of Deductions only
                    // The partnership root is one higher, so its limit is one lower: 483 + 16 =
                    // 499.
                    outOfRange = lineNumTaxReturn > 16;
                    qlc = PartnershipOtherFormDeductionsQuikLinkCodeRoot + lineNumTaxReturn;
                    break;
                case 4: // Exempt
                    // 470 + 29 = 499 is the last rental code for exempt entities.
                    outOfRange = lineNumTaxReturn > 29;
                    qlc = ExemptRentalQuikLinkCodeRoot + lineNumTaxReturn;
                    break;
                case 5: // Individual
                    outOfRange = GetIndividualSubgroupRange(taxLine.TaxCode, lineNumTaxReturn); // Sole Proprietor vendors (10070, 11030, 11040) use a diferent range
                    qlc += lineNumTaxReturn;
                    break;
                default:
                    // Only entity ids 201–206 go on. Any other id returns the original code with
                    // isProperty false.
                    if (taxLine.TaxEntityId < 201 || taxLine.TaxEntityId > 206)
                    {
                        return taxLine.QuikLinkCode;
                    }

                    // Australian / TFS tax types
                    qlc = taxLine.TaxCode == "09300" ? ExemptRentalQuikLinkCodeRoot : taxLine.TaxCode == "09105" ? AusOtherRentalQuikLinkCodeRoot : 0;  // Rental (AU) / Other Rental (AU)
                    qlc += lineNumTaxReturn;
                    break;
            }

            // Reached only after a code was built, so isProperty is true exactly when the returned
            // code differs from the plain group form.
            isProperty = true;
            return $"{qlc}.{taxLine.PropertyNumber:00}";
        }
        private static string GetFarmPropertyQuikLinkCode(Galdalin.TrialBalance.BL.Entities.ITaxLineEntity taxLine, int lineNumTaxReturn, out bool isProperty, out bool outOfRange)
        {
            isProperty = false;
            outOfRange = false;

            // If the quick link code is a farm code (500-599) AND line num is related to a sub-group, then create new quicklink code
            var qlc = GaldalinConvert.ToInt32(taxLine.QuikLinkCode.Substring(0, 3));

            // Sole Proprietor (vendors 10070, 11030, 11040) use a different range
            if (taxLine.TaxEntityId == 5)
            {
                outOfRange = GetIndividualSubgroupRange(taxLine.TaxCode, lineNumTaxReturn);
                qlc += lineNumTaxReturn;
                isProperty = true;
                return $"{qlc}.{taxLine.PropertyNumber:00}";
            }

            // Farm Codes (500-599)
            if (qlc >= 500 && qlc <= 599 && lineNumTaxReturn != 0)
            {
                // 570 + 29 = 599 is the last farm code; larger line numbers set outOfRange but
                // still produce a code.
                outOfRange = lineNumTaxReturn > 29;
                qlc = FarmQuikLinkCodeRoot + lineNumTaxReturn;
                isProperty = true;
                return $"{qlc}.{taxLine.PropertyNumber:00}";
            }

            return taxLine.QuikLinkCode;
        }
        private static string GetBusinessPropertyQuikLinkCode(Galdalin.TrialBalance.BL.Entities.ITaxLineEntity taxLine, int lineNumTaxReturn, out bool isProperty, out bool outOfRange)
        {
            isProperty = false;
            outOfRange = false;

            // If the quick link code is a business code (600-699) AND line num is related to a sub-group, then create new quicklink code
            var qlc = GaldalinConvert.ToInt32(taxLine.QuikLinkCode.Substring(0, 3));

            // Sole Proprietor (vendors 10070, 11030, 11040) use a different range
            if (taxLine.TaxEntityId == 5)
            {
                outOfRange = GetIndividualSubgroupRange(taxLine.TaxCode, lineNumTaxReturn);
                qlc += lineNumTaxReturn;
                isProperty = true;
                return $"{qlc}.{taxLine.PropertyNumber:00}";
            }

            // Business Codes (600-699)
            if (qlc >= 600 && qlc <= 699 && lineNumTaxReturn != 0)
            {
                // 670 + 29 = 699 is the last business code.
                outOfRange = lineNumTaxReturn > 29;
                qlc = BusinessQuikLinkCodeRoot + lineNumTaxReturn;
                isProperty = true;
                return $"{qlc}.{taxLine.PropertyNumber:00}";
            }

            return taxLine.QuikLinkCode;
        }

        /// <summary>
        /// Indicates which line ranges belong to a specific tax vendor for individual subgroups.
        /// </summary>
        /// <param name="taxCode">Tax code of taxes line becane from</param>
        /// <param name="taxLine">Tax line number</param>
        /// <returns>Line range for specific tax vendor codes</returns>
        private static bool GetIndividualSubgroupRange(string taxCode, int taxLine)
        {
            // For the Sole Proprietor, some of the schedule C and schedule F
            // vendors use a different range of  Line numbers.
            switch (taxCode)
            {
                case "11030":
                case "11040":
                    return taxLine > 2;
                case "10070":
                    return taxLine > 3;
                default:
                    return taxLine > 29;
            }
        }
        #endregion QuikLinkCode Generation

        #region Quicklink Code and Group Helper Methods
        /// <summary>
        /// Calls the function GetPropertyQuikLinkCode, used by ListTaxForm-based tax reports to determine rental properties
        /// </summary>
        /// <param name="taxEntityId"></param>
        /// <param name="quikLinkCode"></param>
        /// <param name="isProperty"></param>
        /// <returns></returns>
        public static string GetPropertyQuikLinkCode(int taxEntityId, string quikLinkCode, out bool isProperty)
        {
            isProperty = false;

            // The code must be in the form "NNN.NN": characters 0–2 give the group number and
            // characters 4–5 give the two-digit suffix kept in the result.
            var quikLinkCodeLong = GaldalinConvert.ToInt32(quikLinkCode.Substring(0, 3));
            var additionalCode = GaldalinConvert.ToInt32(quikLinkCode.Substring(4, 2));
            switch (taxEntityId)
            {
                case 1: // C-Corp
                    // 482 and 483 are below this range, so for corporations and partnerships they
                    // come back unchanged with isProperty false.
                    if (quikLinkCodeLong >= 484 && quikLinkCodeLong <= 499)
                    {
                        quikLinkCodeLong = ExemptRentalQuikLinkCodeRoot; // Rental Property
                        isProperty = true;
                    }
                    break;
                case 2: // S-Corp
                    if (quikLinkCodeLong >= 484 && quikLinkCodeLong <= 499)
                    {
                        quikLinkCodeLong = ExemptRentalQuikLinkCodeRoot; // Rental Property
                        isProperty = true;
                    }
                    break;
                case 3: // Partnership
                    if (quikLinkCodeLong >= 484 && quikLinkCodeLong <= 499)
                    {
                        quikLinkCodeLong = ExemptRentalQuikLinkCodeRoot; // Rental Property
                        isProperty = true;
                    }
                    break;
                case 4: // Exempt
                    // Exempt sub-codes start at 471 because 470 itself is the exempt root.
                    if (quikLinkCodeLong >= 471 && quikLinkCodeLong <= 499)
                    {
                        quikLinkCodeLong = ExemptRentalQuikLinkCodeRoot; // Rental Property
                        isProperty = true;
                    }
                    break;
                case 5: // Individual
                    // For individuals the parent table covers rental, farm, business and some
                    // other sub-schedules. A result of 0 means the code is not a sub-group.
                    var individualParent = GetIndividualSubgroupParent(quikLinkCodeLong);
                    if (individualParent != 0)
                    {
                        quikLinkCodeLong = individualParent;
                        isProperty = true;
                    }
                    break;
                default:    // Australian / TFS tax types
                    // Ids 201–299 are treated as Australian. 403–405 collapse to 402, and 471–499
                    // collapse to 470; the two checks cannot both match one code.
                    if (taxEntityId > 200 && taxEntityId < 300)
                    {
                        if (quikLinkCodeLong >= 403 && quikLinkCodeLong <= 405)
                        {
                            quikLinkCodeLong = AusOtherRentalQuikLinkCodeRoot;  // Other Rental
                            isProperty = true;
                        }
                        if (quikLinkCodeLong >= 471 && quikLinkCodeLong <= 499)
                        {
                            quikLinkCodeLong = ExemptRentalQuikLinkCodeRoot;    // Rental (US)
                            isProperty = true;
                        }
                    }
                    break;
            }

            // Line Items which were not covered by the entitytype or AUS checks above.
            if (isProperty)
            {
                return $"{quikLinkCodeLong}.{additionalCode:00}";
            }

            // Farms can also have properties
            if (quikLinkCodeLong >= 571 && quikLinkCodeLong <= 599)
            {
                quikLinkCodeLong = FarmQuikLinkCodeRoot;
                isProperty = true;
            }
            else if (quikLinkCodeLong >= 671 && quikLinkCodeLong <= 699)
            {
                quikLinkCodeLong = BusinessQuikLinkCodeRoot;
                isProperty = true;
            }

            // Unmatched codes are rebuilt from their parts, so "512.3" style input is normalised
            // to "512.03" form.
            return quikLinkCodeLong + "." + $"{additionalCode:00}";
        }

        /// <summary>
        /// Indicates which quicklinkcodes belong to which sub-schedules.
        /// </summary>
        /// <param name="taxCode">Quicklink Tax Code of Taxline entity</param>
        /// <returns>Parent Quiklink Tax Code</returns>
        private static int GetIndividualSubgroupParent(int taxCode)
        {
            var parent = 0;
            {
                if (taxCode >= 471 && taxCode <= 499)
                {
                    parent = 470;
                }
                else if (taxCode >= 516 && taxCode <= 518)
                {
                    parent = 515;
                }
                else if (taxCode >= 571 && taxCode <= 599)
                {
                    parent = FarmQuikLinkCodeRoot;
                }
                else if (taxCode >= 607 && taxCode <= 608)
                {
                    parent = 606;
                }
                else if (taxCode >= 611 && taxCode <= 612)
                {
                    parent = 610;
                }
                else if (taxCode >= 671 && taxCode <= 699)
                {
                    parent = BusinessQuikLinkCodeRoot;
                }
            }

            return parent;
        }

        #endregion Quicklink Code and Group Helper Methods

        /// <summary>
        /// Group "Z" is answered without touching the trial balance. Otherwise the group's tax line
        /// decides the bin, and a missing trial balance, grouping list, group or tax line falls
        /// back to SendToTax1.
        /// </summary>
        public SendToTaxOption GetSendToTax(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int groupingListId, string groupIndex)
        {
            if (groupIndex == "Z")
            {
                return SendToTaxOption.ZGroup;
            }

            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
                var groupingList = trialBalance?.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListId);
                // Groups are matched on FirstLevelIndex only.
                var group = groupingList?.Groups.FirstOrDefault(g => g.FirstLevelIndex == groupIndex);
                var taxLine = group?.TaxLine;

                if (taxLine != null)
                {
                    return GetSendToTaxOption(taxLine.PropertyNumber, taxLine.Detail);
                }
            }

            return SendToTaxOption.SendToTax1;
        }

        /// <summary>
        /// Detail true with a positive property number gives SendToTax3, and detail true otherwise
        /// gives SendToTax2. A null propertyNumber also gives SendToTax2 because null &gt; 0 is
        /// false. Detail false or null gives SendToTax1.
        /// </summary>
        public SendToTaxOption GetSendToTaxOption([AllowNull]int? propertyNumber, bool? detail)
        {
            if (detail == true)
            {
                // Figure out SendToTax bin # according Tax Reporting.xls - Overview Workbook - SendToTax Column
                return propertyNumber > 0 ? SendToTaxOption.SendToTax3 : SendToTaxOption.SendToTax2;
            }

            return SendToTaxOption.SendToTax1;
        }

        /// <summary>
        /// All bounds are exclusive, so 1–98 is USA, 101–198 Canada and 201–298 Australia. 0,
        /// negatives, 99, 100, 199, 200, 299 and above all give NONTax.
        /// </summary>
        public TaxCountry GetTaxCountry(int iTax)
        {
            if (iTax > 0 && iTax < 99)
            {
                return TaxCountry.USATax;
            }
            else if (iTax > 100 && iTax < 199)
            {
                return TaxCountry.CanTax;
            }
            else if (iTax > 200 && iTax < 299)
            {
                return TaxCountry.AUSTax;
            }

            return TaxCountry.NONTax;
        }

        /// <summary>
        /// Returns false when the trial balance or grouping list is not found, because the overload
        /// treats null as not applicable.
        /// </summary>
        public bool IsM3Applicable(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int groupingListId)
        {
            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
                var groupingList = trialBalance?.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListId);

                return IsM3Applicable(groupingList);
            }
        }

        /// <summary>
        /// TaxEntityNumber is cast to TaxType. USATax lists qualify from creation year 2005,
        /// FastTax and Lacerte lists from 2006, and any other type never qualifies.
        /// </summary>
        public bool IsM3Applicable(IGroupingListEntity groupingList)
        {
            if (groupingList != null)
            {
                switch ((TaxType)groupingList.TaxEntityNumber)
                {
                    case TaxType.USATax:
                        return groupingList.CreationYear >= 2005;

                    case TaxType.FastTax:
                    case TaxType.LacerteTax:
                        return groupingList.CreationYear >= 2006;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the id of the first FastTax grouping list with M3Status 1, or -1 when none
        /// exists or the trial balance is not found.
        /// </summary>
        public int GetM3TaxGroupingList(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
                var groupingList = trialBalance?.GroupingLists.FirstOrDefault(gl => gl.M3Status == 1 &&
                                                                                    gl.VendorTypeId == (short)TaxVendor.FastTax);

                return groupingList != null ? groupingList.Id : -1;
            }
        }

        /// <summary>
        /// Gets default M3 Type from Tax Line
        /// </summary>
        /// <param name="groupIndex">Group Number</param>
        /// <returns>Returns DefaultM3Type from Tax Line</returns>
        public int GetGroupOrSubgroupDefaultM3Type(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int groupingListId, string groupIndex)
        {
            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
                var groupingList = trialBalance?.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListId);

                return GetGroupOrSubgroupDefaultM3Type(groupingList, groupIndex);
            }
        }

        /// <summary>
        /// Returns 0 for a blank group index, a null grouping list, a missing group or a group
        /// without a tax line. Otherwise it returns the tax line's DefaultM3Type as an int.
        /// </summary>
        public int GetGroupOrSubgroupDefaultM3Type(IGroupingListEntity groupingList, string groupIndex)
        {
            if (string.IsNullOrWhiteSpace(groupIndex))
            {
                return 0;
            }
            
            var group = groupingList?.Groups.FirstOrDefault(g => g.FirstLevelIndex == groupIndex);
            if (group?.TaxLine != null)
            {
                return (int)group.TaxLine.DefaultM3Type;
            }

            return 0;
        }

        /// <summary>
        /// Changes journal entries only when M3 applies to the grouping list and its M3Status is 1.
        /// In every other case, including a missing grouping list, nothing is sent.
        /// </summary>
        public void UpdateFederalTaxJournalEntriesM3Type(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int groupingListId,
                                                                        string groupIndex, int accountId, int trialBalanceIntId)
        {
            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
                var groupingList = trialBalance?.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListId);

                var isM3Applicable = IsM3Applicable(groupingList);
                var m3Status = groupingList?.M3Status ?? 0;

                if (isM3Applicable && m3Status == 1)
                {
                    // A 0 from a missing group or tax line is still sent as the M3 type.
                    var journalEntryM3Type = GetGroupOrSubgroupDefaultM3Type(groupingList, groupIndex);

                    UpdateFederalTaxJournalEntriesM3Type(trialBalanceIntId, accountId, journalEntryM3Type);
                }
            }
        }

        /// <summary>
        /// Builds the update request and hands it to the data context's request sink, which carries
        /// out the change for the given trial balance and account.
        /// </summary>
        public void UpdateFederalTaxJournalEntriesM3Type(int trialBalanceIntId, int accountId,
                                                                        int journalEntryM3Type)
        {
            var request = new UpdateFederalTaxJournalEntriesM3TypeRequest
            {
                TrialBalanceId = trialBalanceIntId,
                AccountId = accountId,
                JournalEntryM3Type = journalEntryM3Type
            };

            using (var context = Context.Instance)
            {
                context.TBDataContext.RequestSink.Handle(request);
            }
        }

        public int GetOptionCodeId(string groupIndex, int year, int taxEntityId)
        {
            using (IContext context = Context.Instance)
            {
                // Always reads vendor 1. Years below 2000 are taken as two-digit and get 2000
                // added, so 21 and 2021 both select 2021.
                var taxLine = context.GetTaxVendor(1)
					.Years.First(vy => vy.Year == (year < 2000 ? year + 2000 : year))
                            .Lines.FirstOrDefault(l => l.Index == groupIndex &&
                                                       l.TaxEntityId == taxEntityId);

                // A non-empty OptionCode must parse as an integer or int.Parse throws. A missing
                // line or empty code gives 0.
                return taxLine != null && !string.IsNullOrEmpty(taxLine.OptionCode) ? int.Parse(taxLine.OptionCode) : 0;
            }
        }

        public DataSet GetOptionCodes(int taxEntityId, int year, string groupIndex)
        {
            using (IContext context = Context.Instance)
            {
                // GetOptionCodeId opens its own context while this one is still open.
                var optionCodeId = GetOptionCodeId(groupIndex, year, taxEntityId);

                // The year is matched here exactly as given, so this lookup needs the four-digit
                // year even though GetOptionCodeId also accepts two digits.
                var optionCodes = context.GetTaxVendor(1).Years
                                                        .First(vy => vy.Year == year)
                                                            .OptionCodes.Where(oc => oc.Id == optionCodeId &&
                                                                                     (taxEntityId == 1 && oc.CCorp ||
                                                                                      taxEntityId == 2 && oc.SCorp ||
                                                                                      taxEntityId == 3 && oc.Partnership ||
                                                                                      taxEntityId == 4 && oc.Exempt ||
                                                                                      taxEntityId == 5 && oc.Individual))
                                                            .OrderBy(oc => oc.Index);
                
                // Both option-code methods build the same shape: one table "OptionCodes" with
                // three string columns, and the id is stored as text.
                var ds = new DataSet();
                var table = ds.Tables.Add("OptionCodes");
                table.Columns.Add("OptionCode", typeof(string));
                table.Columns.Add("OptioncodeID", typeof(string));
                table.Columns.Add("OptionDescription", typeof(string));

                foreach (var oc in optionCodes)
                {
                    var row = table.NewRow();

                    row["OptionCode"] = oc.Code;
                    row["OptioncodeID"] = oc.Id.ToString();
                    row["OptionDescription"] = oc.Description;

                    table.Rows.Add(row);
                }

                // AcceptChanges leaves every added row in the Unchanged state, so callers see a
                // DataSet with no pending changes.
                ds.AcceptChanges();

                return ds;
            }
        }

        /// <summary>
        /// Same as GetOptionCodes but without the option-code id filter: every code enabled for the
        /// entity in that year, ordered by Index.
        /// </summary>
        public DataSet GetAllOptionCodes(int taxEntityId, int year)
        {
            using (IContext context = Context.Instance)
            {
                var optionCodes = context.GetTaxVendor(1).Years
                                                        .First(vy => vy.Year == year)
                                                            .OptionCodes.Where(oc =>
                                                                                    taxEntityId == 1 && oc.CCorp ||
                                                                                    taxEntityId == 2 && oc.SCorp ||
                                                                                    taxEntityId == 3 && oc.Partnership ||
                                                                                    taxEntityId == 4 && oc.Exempt ||
                                                                                    taxEntityId == 5 && oc.Individual)
                                                            .OrderBy(oc => oc.Index);

                var ds = new DataSet();
                var table = ds.Tables.Add("OptionCodes");
                table.Columns.Add("OptionCode", typeof(string));
                table.Columns.Add("OptioncodeID", typeof(string));
                table.Columns.Add("OptionDescription", typeof(string));

                foreach (var oc in optionCodes)
                {
                    var row = table.NewRow();

                    row["OptionCode"] = oc.Code;
                    row["OptioncodeID"] = oc.Id.ToString();
                    row["OptionDescription"] = oc.Description;

                    table.Rows.Add(row);
                }

                ds.AcceptChanges();

                return ds;
            }
        }

        /// <summary>
        /// Reads the tax lines of the federal tax vendor for the given year
        /// </summary>
        /// <param name="year">Four digit tax year</param>
        /// <returns>Tax line data, empty for years before 2006</returns>
        public IEnumerable<MELRILIXTaxDataModel> GetMELRILIXVendorTaxYearTable(int year)
        {
            // Years before 2006 return an empty list without opening a context.
            if (year < 2006)
            {
                return new List<MELRILIXTaxDataModel>();
            }

            using (IContext context = Context.Instance)
            {
                // ToList runs the projection while the context is still open; a deferred query
                // would be enumerated after the using block had disposed it. The year must exist
                // for vendor 1 or First throws.
                var res = context.GetTaxVendor(1)
                                                    .Years.First(y => y.Year == year)
                                                        .Lines.Select(l => new MELRILIXTaxDataModel
                                                        {
                                                            ClientTypeUid = l.TaxEntityId,
                                                            AOCode = l.Index,
                                                            TaxCode = l.TaxCode,
                                                            QuiklinkTaxCode = l.QuikLinkCode,
                                                            PropertyNumber = l.PropertyNumber,
                                                            Description = l.Description,
                                                            Type = l.AccountType,
                                                            Detail = l.Detail,
                                                            BalanceOrIncome = l.SignFactor,
                                                            RecordFormat = l.RecordFormat,
                                                            GroupType = l.PropertyType,
                                                            M3OptionDefault = (int)l.DefaultM3Type,
                                                            Sequence = l.Sequence,
                                                            OptionCodeId = l.OptionCode
                                                        }).ToList();

                return res;
            }
        }

        /// <summary>
        /// Returns the global AOPTX database path. For shared or terminal-services logons it first
        /// copies the file into the user's shared temp directory and returns the copy's path
        /// instead.
        /// </summary>
        public string AoptxMdbPath()
        {
            var path = GlobalPaths.AoptxMdbPath;

            if (CurrentUserEntity.IsLogonLfrShared || CurrentUserEntity.IsLogonTerminalServices)
            {
                var tempDir = CurrentUserEntity.SharedTempDir;
                var newAoptxDbPath = _fileSystem.CombinePath(tempDir, AoptxFileName);

                // The copy overwrites any earlier copy, so each call refreshes the file in the
                // temp directory from the global one.
                _fileSystem.CopyOverwrite(path, newAoptxDbPath);

                path = newAoptxDbPath;
            }

            return path;
        }
    }
}
