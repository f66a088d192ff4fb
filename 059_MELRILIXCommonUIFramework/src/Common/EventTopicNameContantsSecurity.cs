/*
 * Defines string values for the security setup screens: security groups, client, staff and project
 * access groups, and roles. These are followed by ribbon sub-commands, a staff-profile marker,
 * grid refreshes for no-record and concurrency cases, and openers from the staff assignment tab.
 * Each of the five main areas repeats a similar set of refresh, activate, populate, new, open,
 * copy, delete and unload values. All members are const strings, so their values are copied into
 * referencing assemblies when those assemblies are built.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class EventTopicNameContantsSecurity
    {
        #region Constants

        //Topic names for Security Groups
        public const string REFRESH_SECURITYGROUP_GRID = "RefreshMainGridViewForSecurityGroup";
        public const string ACTIVATE_SECURITYGROUP_GRID = "ActivateMainGridViewForSecurityGroup";
        public const string SECURITYGROUP_CLICKED = "PopulateSecurityGroupData";
        public const string NEW_SECURITYGROUP = "NewSecurityGroup";
        /// <summary>
        /// OPEN_SECURITYGROUP holds EditSecurityGroup and OPEN_SECURITY_GROUP holds
        /// OpenSecurityGroup, so two identifiers that differ only by an underscore name different
        /// strings.
        /// </summary>
        public const string OPEN_SECURITYGROUP = "EditSecurityGroup";
        public const string OPEN_SECURITY_GROUP = "OpenSecurityGroup";
        /// <summary>
        /// Two edit values, individually and as a group, sit alongside the single open value.
        /// </summary>
        public const string EDIT_INDIVIDUALLY_SECURITYGROUP = "EditIndividuallySecurityGroup";
        public const string EDIT_ASGROUP_SECURITYGROUP = "EditAsGroupSecurityGroup";
        public const string COPY_SECURITYGROUP = "CopySecurityGroup";
        public const string SAVE_SECURITYGROUP = "SaveSecurityGroup";
        public const string DELETE_SECURITYGROUP = "DeleteSecurityGroup";
        public const string UNLOAD_SECURITYGROUP = "UnloadSecurityGroup";
        public const string UNLOAD_EDITSECURITYGROUP = "UnloadEditSecurityGroupView";
        /// <summary>
        /// The value is in capitals, unlike the PascalCase values in the rest of this group.
        /// </summary>
        public const string ADDPERMISSIONSCHECK = "ADDPERMISSIONSCHECK";
        
        //Topic names for Client Access Group
        public const string REFRESH_CLIENTACCESSGROUP_GRID = "RefreshMainGridViewForClientAccessGroup";
        /// <summary>
        /// Only the client and project access groups have an OnSave refresh value besides the plain
        /// refresh.
        /// </summary>
        public const string REFRESH_CLIENTACCESSGROUP_GRID_ON_SAVE = "RefreshMainGridViewForClientAccessGroupOnSave";
        public const string ACTIVATE_CLIENTACCESSGROUP_GRID = "ActivateMainGridViewForClientAccessGroup";
        public const string CLIENTACCESSGROUP_CLICKED = "PopulateClientAccessGroupData";
        public const string NEW_CLIENTACCESSGROUP = "NewClientAccessGroup";
        /// <summary>
        /// As with security groups, the underscore-free identifier holds the Edit… value and the
        /// underscored one holds the Open… value.
        /// </summary>
        public const string OPEN_CLIENTACCESSGROUP = "EditClientAccessGroup";
        public const string OPEN_CLIENT_ACCESS_GROUP = "OpenClientAccessGroup";
        public const string COPY_CLIENTACCESSGROUP = "CopyClientAccessGroup";
        public const string DELETE_CLIENTACCESSGROUP = "DeleteClientAccessGroup";
        /// <summary>
        /// The identifier spells CLIENT as CLEINT, but the value is UnloadClientAccessGroup.
        /// </summary>
        public const string UNLOAD_CLEINTACCESSGROUP = "UnloadClientAccessGroup";
        //New constant for opening accessgroup from dashboard
        public const string CLIENTACCESSGROUP_FROMDASHBOARD = "ClientAccessGroupFromDashBoard";

        //Topic names for Staff Access Group
        public const string REFRESH_STAFFACCESSGROUP_GRID = "RefreshMainGridViewForStaffAccessGroup";
        public const string ACTIVATE_STAFFACCESSGROUP_GRID = "ActivateMainGridViewForStaffAccessGroup";
        public const string STAFFACCESSGROUP_CLICKED = "PopulateStaffAccessGroupData";
        public const string NEW_STAFFACCESSGROUP = "NewStaffAccessGroup";
        /// <summary>
        /// Staff access groups follow the same split: EditStaffAccessGroup here and
        /// OpenStaffAccessGroup on the next line.
        /// </summary>
        public const string OPEN_STAFFACCESSGROUP = "EditStaffAccessGroup";
        public const string OPEN_STAFF_ACCESS_GROUP = "OpenStaffAccessGroup";
        public const string COPY_STAFFACCESSGROUP = "CopyStaffAccessGroup";
        public const string DELETE_STAFFACCESSGROUP = "DeleteStaffAccessGroup";
        public const string UNLOAD_STAFFACCESSGROUP = "UnloadStaffAccessGroup";
        /// <summary>
        /// A second staff refresh value, RefreshStaffAccessGroupMainGrid, separate from
        /// RefreshMainGridViewForStaffAccessGroup above.
        /// </summary>
        public const string REFRESH_STAFFACCESSGROUP_GRIDVIEW = "RefreshStaffAccessGroupMainGrid";

        //Topic names for Project Access Group
        public const string REFRESH_PROJECTACCESSGROUP_GRID = "RefreshMainGridViewForProjectAccessGroup";
        public const string REFRESH_PROJECTACCESSGROUP_GRID_ON_SAVE = "RefreshMainGridViewForProjectAccessGroupOnSave";
        public const string ACTIVATE_PROJECTACCESSGROUP_GRID = "ActivateMainGridViewForProjectAccessGroup";
        public const string PROJECTACCESSGROUP_CLICKED = "PopulateProjectAccessGroupData";
        public const string NEW_PROJECTACCESSGROUP = "NewProjectAccessGroup";
        /// <summary>
        /// Project access groups have only the Open… value and no Edit… counterpart.
        /// </summary>
        public const string OPEN_PROJECT_ACCESS_GROUP = "OpenProjectAccessGroup";
        public const string COPY_PROJECTACCESSGROUP = "CopyProjectAccessGroup";
        public const string DELETE_PROJECTACCESSGROUP = "DeleteProjectAccessGroup";
        public const string UNLOAD_PROJECTACCESSGROUP = "UnloadProjectAccessGroup";
        public const string OPEN_PROJECT_ACCESS_GROUP_ASSIGNMENTS = "OpenProjectAccessGroupAssignments";

        //Topic names for Roles Setup
        public const string REFRESH_ROLESSETUP_GRID = "RefreshMainGridViewForRolesSetup";
        public const string ACTIVATE_ROLESSETUP_GRID = "ActivateMainGridViewForRolesSetup";
        public const string ROLESSETUP_CLICKED = "PopulateRolesSetupData";
        public const string NEW_ROLESSETUP = "NewRolesSetup";
        public const string OPEN_ROLESSETUP = "EditRolesSetup";
        public const string COPY_ROLESSETUP = "CopyRolesSetup";
        public const string DELETE_ROLESSETUP = "DeleteRolesSetup";
        public const string UNLOAD_ROLESSETUP = "UnloadRolesSetup";


        //Sub Constants used by topic from ribbon.
        public const string OPENROLEFROMRIBBON = "OPENROLEFROMRIBBON";
        /// <summary>
        /// Ribbon values repeat their identifiers exactly; roles have open, copy and delete here,
        /// and the other areas have open and copy pairs, with their deletes listed separately.
        /// </summary>
        public const string COPYROLEFROMRIBBON = "COPYROLEFROMRIBBON";
        public const string DELETEROLEFROMRIBBON = "DELETEROLEFROMRIBBON";

        public const string OPENSECURITYFROMRIBBON = "OPENSECURITYFROMRIBBON";
        public const string COPYSECURITYFROMRIBBON = "COPYSECURITYFROMRIBBON";

        public const string OPENCAGFROMRIBBON = "OPENCAGFROMRIBBON";
        public const string COPYCAGFROMRIBBON = "COPYCAGFROMRIBBON";

        public const string OPENSAGFROMRIBBON = "OPENSAGFROMRIBBON";
        public const string COPYSAGFROMRIBBON = "COPYSAGFROMRIBBON";

        /// <summary>
        /// The security group and the three access-group kinds (CAG, SAG, PAG) each have their own
        /// ribbon delete value here.
        /// </summary>
        public const string DELETESECURITYGROUPFROMRIBBON = "DELETESECURITYGROUPFROMRIBBON";

        public const string DELETECAGFROMRIBBON = "DELETECAGFROMRIBBON";
        public const string DELETESAGFROMRIBBON = "DELETESAGFROMRIBBON";
        public const string DELETEPAGFROMRIBBON = "DELETEPAGFROMRIBBON";

        /// <summary>
        /// Placed among the ribbon values, but its name refers to staff rather than the ribbon.
        /// </summary>
        public const string ASSIGNEDSTAFFFROMSTAFF = "ASSIGNEDSTAFFFROMSTAFF";

        public const string OPENPAGFROMRIBBON = "OPENPAGFROMRIBBON";
        public const string COPYPAGFROMRIBBON = "COPYPAGFROMRIBBON";

        //Constant for after saving new security group to open existing record from StaffProfile
        public const string OPENEDFROMSTAFFPROFILE = "FromStaffProfile";

        //Constants to refresh all the grid on no record found
        public const string REFRESHSECURITYGROUPGRID = "REFRESHSECURITYGROUPGRID";

        //For refreshing security setup grid when concurrency happened.
        public const string RefreshSecurityGridForConcurrency = "RefreshSecurityGridForConcurrency";
        /// <summary>
        /// The concurrency values are PascalCase text that repeats the identifier, apart from the
        /// CAG entry below.
        /// </summary>
        public const string RefreshSAGGridForConcurrency = "RefreshSAGGridForConcurrency";
        /// <summary>
        /// The identifier drops a C from Concurrency, but the value is spelled in full:
        /// RefreshCAGGridForConcurrency.
        /// </summary>
        public const string RefreshCAGGridForConcurreny = "RefreshCAGGridForConcurrency";
        public const string RefreshPAGGridForConcurrency = "RefreshPAGGridForConcurrency";

        //For opening component from staff assignment tab to security setup.
        public const string OpenSecurityGroupFromStaffAssignment = "OpenSecurityGroupFromStaffAssignement";
        /// <summary>
        /// This value and the three next to it spell Assignment as Assignement, unlike their
        /// identifiers.
        /// </summary>
        public const string OpenSAGFromStaffAssignment = "OpenSAGFromStaffAssignement";
        public const string OpenCAGFromStaffAssignment = "OpenCAGFromStaffAssignement";
        public const string OpenPAGFromStaffAssignment = "OpenPAGFromStaffAssignement";

        //For Security Group inquiry
        public const string OnClientAccessGroupSave = "OnClientAccessGroupSave";
        #endregion
    }

}
