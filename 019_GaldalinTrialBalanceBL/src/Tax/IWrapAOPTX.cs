/*
 * Disposable wrapper over AOPTX tax data that reads tax countries, send-to-tax options and option
 * codes, and updates federal tax journal entries.
 */
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Tax
{
    public interface IWrapAOPTX : IDisposable
    {
        AOPTX.TaxCountry GetTaxCountry(short taxEntityNumber);

        AOPTX.SendToTaxOption GetSendToTaxOption(int groupId, string firstLevelIndex);

        void UpdateFederalTaxJournalEntriesM3Type(int groupingListId, string groupIndex, int accountId);

        List<M3OptionViewModel> GetAllOptionCodeAndDesc(short taxType, int taxYear);

        int GetOptionCodeId(int groupId, string firstLevelIndex, int aoptxVendorId, int taxYear);

        IEnumerable<MELRILIXTaxDataModel> GetVendorTaxYearTable(int year);

        /// <summary>
        /// Second way to look up the send-to-tax option: from a vendor tax-year row rather than
        /// from a group id and first-level index.
        /// </summary>
        AOPTX.SendToTaxOption GetSendToTaxOption(MELRILIXTaxDataModel taxModel);

        string AoptxMdbPath();
    }
}
