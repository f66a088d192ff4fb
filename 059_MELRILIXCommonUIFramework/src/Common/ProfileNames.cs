/*
 * Holds eight profile names as PascalCase string constants, each the mixed-case form of its
 * constant's name; for example, FIRMSETUPPROFILE holds FirmSetupProfile.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class ProfileNames
    {
        public const string CLIENTPROFILE= "ClientProfile";
        public const string DASHBOARDPROFILE= "DashboardProfile";
        public const string FAMLISTPROFILE= "FAMListProfile";
        public const string FIRMSETUPPROFILE = "FirmSetupProfile";
        public const string NOTIFICATIONSPROFILE = "NotificationsProfile";
        public const string OPTIONSPROFILE = "OptionsProfile";
        public const string STAFFPROFILE = "StaffProfile";
        public const string TAXMANAGERPROFILE = "TaxManagerProfile";
    }
}
