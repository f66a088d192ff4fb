/*
 * Declares the sync pre-checks: the application version against a remote computer, the database
 * version for admin or bin data access, and product and firm agreement between two admin data
 * access layers.
 */
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

namespace Galdalin.Engagement.BL.Features.Sync.Validation
{
    public interface IValidation
    {
        void ValidateApplicationVersion(string remoteComputerName);
        void ValidateDatabaseVersion(IWmAdminDataAccessLayer dataAccessLayer);
        void ValidateDatabaseVersion(IWmBinDataAccessLayer dataAccessLayer);
        void ValidateDatabaseProduct(IWmAdminDataAccessLayer dataAccessLayer1, IWmAdminDataAccessLayer dataAccessLayer2);
        void ValidateFirm(IWmAdminDataAccessLayer dataAccessLayer1, IWmAdminDataAccessLayer dataAccessLayer2, bool skipIfNoFirmFound = false);
    }
}
