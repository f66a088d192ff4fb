/*
 * Sets up, resets and queries a licence, and answers user-right questions as booleans. The two
 * IsLicenceAvailable overloads differ only in a show-message flag. The KBA check takes all titles
 * as one comma-separated string.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
   public interface ILicenceCheck
    {
        bool IsLicenseSetup();
        void ResetLicence();
        void SetupLicence(KCLicense licenceAvailable, string titleID);
        bool IsLicenceAvailable(KCLicenceCheckModule moduleID);
        bool IsLicenceAvailable(KCLicenceCheckModule moduleID, bool bShowMessage);
        bool CanUserAcceptReject();
        bool CanUserSignoff();
        bool CanUserDeleteDiagnostics();        
        bool CanUserOverrideRollForwardSettings();
        bool CanKeepProgramStepSignOff();
        bool CheckUserRight(UserRights userRight);
        bool CheckIfAnyTitleHasKBALicense(KCLicense licenceAvailable, string allTitlesWithCommaSeparated, bool showMessage);
    }
}
