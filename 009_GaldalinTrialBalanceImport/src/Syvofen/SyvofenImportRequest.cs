/*
 * Carries the settings for a Syvofen import on top of the members inherited from
 * BaseImportRequest. Each property is a plain get/set over its own private field, with no
 * validation and no side effects, so the object holds only what the caller assigns.
 */
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    public class SyvofenImportRequest : BaseImportRequest, ISyvofenImportRequest, ITaxGroupingImportRequest
    {
        private string gifiGroupingListName;

        public string GifiGroupingListName 
        { 
            get => gifiGroupingListName; 
            set => gifiGroupingListName = value;
        }

        private ISyvofenImportProxy syvofenImportProxy;

        /// <summary>
        /// The proxy is stored exactly as given and is null until a caller sets it.
        /// </summary>
        public ISyvofenImportProxy SyvofenImportProxy
        {
            get => syvofenImportProxy;
            set => syvofenImportProxy = value;
        }

        private Enums.SyvofenTaxVendorIndex syvofenTaxVendorIndex;

        public Enums.SyvofenTaxVendorIndex SyvofenTaxVendorIndex
        {
            get => syvofenTaxVendorIndex;
            set => syvofenTaxVendorIndex = value;
        }

        private int startPeriod;

        /// <summary>
        /// Any int is accepted, nothing here requires StartPeriod to be at most FinalPeriod, and
        /// both stay 0 until set.
        /// </summary>
        public int StartPeriod
        {
            get => startPeriod;
            set => startPeriod = value;
        }

        private int finalPeriod;

        public int FinalPeriod
        {
            get => finalPeriod;
            set => finalPeriod = value;
        }

        private int mapFromExternalGroupingListIndex;

        /// <summary>
        /// This is a plain index with no range check, and it defaults to 0 until assigned.
        /// </summary>
        public int MapFromExternalGroupingListIndex
        {
            get => mapFromExternalGroupingListIndex;
            set => mapFromExternalGroupingListIndex = value;
        }
    }
}
