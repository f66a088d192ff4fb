/*
 * Holds six public bool flags, all false until set, with no logic of its own.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class ViewPermissionsHelper
    {
        public bool LicesingPermissions;
        public bool ClientAccessGroupPermissions;
        public bool SecurityGroupPermissions;
        public bool SecurityrelatedPermissions;
        public bool StaffAccessGroupPermissions;
        public bool ProjectAccessGroupPermissions;
    }
}
