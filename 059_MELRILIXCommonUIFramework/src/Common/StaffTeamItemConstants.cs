/*
 * Pairs an assembly name with a resource base name that begins with it.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class StaffTeamItemConstants
    {
        public const string STAFFTEAMRESOURCEASSEMBLYNAME = "MELRILIX.CommonUI.StaffTeam";
        public const string STAFFTEAMRESROUCEFILENAME = "MELRILIX.CommonUI.StaffTeam.Resources.StaffTeamResource";
    }
}
