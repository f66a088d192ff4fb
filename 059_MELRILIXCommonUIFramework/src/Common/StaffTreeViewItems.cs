/*
 * Defines two constant classes: tree-view item identifiers plus one event name, and keys and
 * resource names for staff security assignments.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class StaffTreeViewItems
    {
        public const string SECURITYGROUP = "SECURITYGROUP";
        public const string CLIENTACCESSGROUP = "CLIENTACCESSGROUP";
        public const string CLIENTSECURITY = "CLIENTSECURITY";
        public const string ORGANIZATIONALUNIT = "ORGANIZATIONALUNIT";
        /// <summary>
        /// The only value here starting with EVENT_, which sets it apart from the item identifiers.
        /// </summary>
        public const string EVENT_SECURITYITEMSELECTED = "EVENT_SECURITYITEMSELECTED";     
        public const string STAFFACCESS = "STAFFACCESS";
        public const string PROJECTACCESS = "PROJECTACCESS";
        public const string STAFFPROFILETEAMASSIGNMENT = "STAFFPROFILETEAMASSIGNMENT";
    }

    public class StaffSecurityAssignmentsConstants
    {
        /// <summary>
        /// Same text as ItemConstants.HOMEOFFICEGUID, unlike StaffItemConstants.HOMEOFFICEGUID.
        /// </summary>
        public const string HOMEOFFICEGUID = "HOMEOFFICEGUID";
        public const string BUSINESSUNITSGUID = "BUSINESSUNITSGUID";
        public const string POSITIONGUID = "POSITIONGUID";
        public const string STAFFSECURITYASSIGNMENTSRESOURCEFILENAME = "Melrilix.CommonUI.StaffSecurityAssignments.Resources.StaffSecurityAssignmentsResource";
        public const string STAFFSECURITYASSIGNMENTRESOURCEASSEMBLYNAME = "Melrilix.CommonUI.StaffSecurityAssignments";
    }
}
