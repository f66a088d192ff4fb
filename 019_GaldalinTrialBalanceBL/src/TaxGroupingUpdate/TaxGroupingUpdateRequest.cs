/*
 * Carries the inputs for a tax grouping update: the trial balance, the SQL computer name, the file
 * room flag, the tax year, the account class option and two database paths. The constructor is
 * private, so outside code builds a request only through Create, but can change any field
 * afterwards through the public setters. The country is stored, and the vendor type is worked out
 * from it again when read.
 */
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public class TaxGroupingUpdateRequest
    {
        TrialBalanceGuid _trialBalanceGuid;
        string _sqlComputerName;
        bool _localFileRoom;
        TaxCountry _taxCountry;
        int _taxYear;
        TaxGroupingUpdateAccountClassOption _accountClassOption;
        string _aoptxMdbPath;
        string _taxGroupingUpdateMdbPath;

        /// <summary>
        /// Private, so that Create is the single entry point that fills the country and paths.
        /// </summary>
        TaxGroupingUpdateRequest()
        {
        }

        public TrialBalanceGuid TrialBalanceGuid
        {
            get => _trialBalanceGuid;
            set => _trialBalanceGuid = value;
        }

        public string SqlComputerName
        {
            get => _sqlComputerName;
            set => _sqlComputerName = value;
        }

        public bool IsLocalFileRoom
        {
            get => _localFileRoom;
            set => _localFileRoom = value;
        }

        public TaxCountry TaxCountry
        {
            get => _taxCountry;
            set => _taxCountry = value;
        }

        public int TaxYear
        {
            get => _taxYear;
            set => _taxYear = value;
        }

        /// <summary>
        /// Maps Spain to Oficinavirtual and every other country to MondFerrier. A request created
        /// with a vendor type other than these two therefore reports MondFerrier here.
        /// </summary>
        public short VendorTypeId => TaxCountry == TaxCountry.Spain ? (short) TaxVendorType.Oficinavirtual : (short) TaxVendorType.MondFerrier;

        public TaxGroupingUpdateAccountClassOption AccountClassOption
        {
            get => _accountClassOption;
            set => _accountClassOption = value;
        }

        public string AoptxMdbPath
        {
            get => _aoptxMdbPath;
            set => _aoptxMdbPath = value;
        }

        public string TaxGroupingUpdateMdbPath
        {
            get => _taxGroupingUpdateMdbPath;
            set => _taxGroupingUpdateMdbPath = value;
        }

        /// <summary>
        /// The short tax year widens to int. The two paths are read from GlobalPaths when Create
        /// runs.
        /// </summary>
        public static TaxGroupingUpdateRequest Create(
            string trialBalanceGuid,
            string sqlComputerName,
            bool isLocalFileRoom,
            short taxYear, 
            TaxVendorType vendorType,
            TaxGroupingUpdateAccountClassOption syncOption)
        {
            return new TaxGroupingUpdateRequest
            {
                TrialBalanceGuid = (TrialBalanceGuid) trialBalanceGuid,
                SqlComputerName = sqlComputerName,
                IsLocalFileRoom = isLocalFileRoom,
                AccountClassOption = syncOption,
                TaxYear = taxYear,
                TaxCountry = vendorType == TaxVendorType.Oficinavirtual ? TaxCountry.Spain : TaxCountry.Usa,
                AoptxMdbPath = GlobalPaths.AoptxMdbPath,
                TaxGroupingUpdateMdbPath = GlobalPaths.TaxGroupingUpdateMdbPath
            };
        }
    }
}
