/*
 * Checks two preconditions for a binder before a writeup report is created: that the binder has a
 * writeup trial balance, and that there is a license with rights to insert a workpaper. Each check
 * shows an error message box through the injected error handler and returns false when it fails,
 * and returns true otherwise. The checks share no state beyond the injected services, so they can
 * be called in any order.
 */
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.LegacyReportWriteupCreate
{
    public class LegacyReportWriteupCreateModel: ILegacyReportWriteupCreateModel
    {
        public LegacyReportWriteupCreateModel(IErrorHandler errorHandler, IBinderEntityQueries binderEntityQueries, ILicenseEntityQueries licenseQueries)
        {
            _errorHandler = errorHandler;
            _binderEntityQueries = binderEntityQueries;
            _licenseQueries = licenseQueries;

        }
        public bool HasWriteupTrialBalance(string binderGuid)
        {
            if(!_binderEntityQueries.HasWriteupTB(binderGuid))
            {
                // This failure is shown with the Critical style, while the license failure passes
                // no style.
                _errorHandler.DisplayMessageBox((MessageId)680,Microsoft.VisualBasic.MsgBoxStyle.Critical);
                return false;
            }
            return true;
        }

        public bool HasValidLicense(string binderGuid)
        {
            if(!_licenseQueries.HasWMLicenseAndRightsToInsertWorkpaper(binderGuid))
            {
                _errorHandler.DisplayMessageBox((MessageId)2150);
                return false;
            }
            return true;
        }

        private readonly IBinderEntityQueries _binderEntityQueries;
        private readonly IErrorHandler _errorHandler;
        private readonly ILicenseEntityQueries _licenseQueries;
    }
}
