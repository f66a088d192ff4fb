/*
 * Binds an AOPTX instance to one binder, workpaper and trial balance, so callers pass only
 * per-call values and the stored identifiers are added on the calls that need them. Most methods
 * forward straight to AOPTX. GetAllOptionCodeAndDesc first checks the tax country, then maps the
 * first table of the returned DataSet to M3 option view models.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Tax
{
    public class AOTPXWrapper : IWrapAOPTX, IDisposable
    {
        private readonly BinderGuid _binderGuid;
        private readonly WorkpaperGuid _workpaperGuid;
        private readonly int _trialBalanceId;
        private readonly AOPTX _objAoptx;

        public AOTPXWrapper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int trialBalanceId, AOPTX objAoptx)
        {
            _binderGuid = binderGuid;
            _workpaperGuid = workpaperGuid;
            _trialBalanceId = trialBalanceId;
            _objAoptx = objAoptx;
        }

        public AOPTX.TaxCountry GetTaxCountry(short taxEntityNumber)
        {
            return _objAoptx.GetTaxCountry(taxEntityNumber);
        }

        public AOPTX.SendToTaxOption GetSendToTaxOption(int groupId, string firstLevelIndex)
        {
            return _objAoptx.GetSendToTax(_binderGuid, _workpaperGuid, groupId, firstLevelIndex);
        }

        public int GetOptionCodeId(int groupId, string firstLevelIndex, int aoptxVendorId, int taxYear)
        {
            return _objAoptx.GetOptionCodeId(firstLevelIndex, taxYear, aoptxVendorId);
        }

        public void UpdateFederalTaxJournalEntriesM3Type(int groupingListId, string groupIndex, int accountId)
        {
            // The stored trial balance id goes last, so the update applies to the trial balance
            // this wrapper was built for.
            _objAoptx.UpdateFederalTaxJournalEntriesM3Type(_binderGuid, _workpaperGuid, groupingListId, groupIndex, accountId, _trialBalanceId);
        }

        public List<Models.GroupClassifications.M3OptionViewModel> GetAllOptionCodeAndDesc(short taxType, int taxYear)
        {
            var lstM3Option = new List<Models.GroupClassifications.M3OptionViewModel>();

            // taxType is used as the tax entity number. Only US tax types get option codes, and
            // any other country gets an empty list.
            if (GetTaxCountry(taxType) == AOPTX.TaxCountry.USATax)
            {
                DataSet mOptionCodeAndDescAll = _objAoptx.GetAllOptionCodes(taxType, taxYear);
                // A null DataSet or a null first table yields an empty list rather than an error.
                if (mOptionCodeAndDescAll == null)
                {
                    return lstM3Option;
                }
                if (mOptionCodeAndDescAll.Tables[0] == null)
                {
                    return lstM3Option;
                }
                // Each row's OptionCode, OptioncodeID and OptionDescription columns are read as
                // strings, and a DBNull cell becomes null.
                lstM3Option.AddRange(from DataRow row in mOptionCodeAndDescAll.Tables[0].Rows
                                     select new Models.GroupClassifications.M3OptionViewModel
                                     {
                                         Code = row.Field<string>("OptionCode"),
                                         Id = row.Field<string>("OptioncodeID"),
                                         Description = row.Field<string>("OptionDescription")
                                     });
            }

            return lstM3Option;
        }

        public IEnumerable<MELRILIXTaxDataModel> GetVendorTaxYearTable(int year)
        {
            return _objAoptx.GetMELRILIXVendorTaxYearTable(year);
        }

        public AOPTX.SendToTaxOption GetSendToTaxOption(MELRILIXTaxDataModel taxModel)
        {
            // A null model returns the type's default value without calling AOPTX.
            return taxModel == null ? default(AOPTX.SendToTaxOption) : _objAoptx.GetSendToTaxOption(taxModel.PropertyNumber, taxModel.Detail);
        }

        public string AoptxMdbPath()
        {
            return _objAoptx.AoptxMdbPath();
        }

        #region IDisposable Support

        public void Dispose()
        {
            // Dispose(bool) is virtual, so derived classes can add cleanup there.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
