/*
 * Holds help context ids for staff screens, each a STF_ prefixed const string covering profile
 * tabs, notes, templates, teams, licenses, assignments and security-related-to pages.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class StaffHelpConstants {public
const string ADDNEWSTAFF_HELPCONTEXT_ID="STF_New_Staff";public const string STAFFGENERALTAB_HELPCONTEXT_ID="STF_StaffProfile_General";
public const string STAFFADDRESSTAB_HELPCONTEXT_ID="STF_StaffProfile_Address";public const string STAFFADMINTAB_HELPCONTEXT_ID="STF_StaffProfile_Admin";
public const string STAFFCUSTOMTAB_HELPCONTEXT_ID="STF_StaffProfile_Custom";public const string STAFFNOTESTAB_HELPCONTEXT_ID="STF_StaffProfile_Notes";
public const string STAFFTEAMSTAB_HELPCONTEXT_ID="STF_StaffProfile_Teams";public const string ADDSTAFFNOTE_HELPCONTEXT_ID="STF_Staff_NewNote";
/// <summary>
/// STAFFREQURIEDFIELDS_HELPCONTEXT_ID holds the StaffMasterSettings id, so its value does not
/// follow its member name.
/// </summary>
public const string STAFFTEMPLATEDETAILSTAB_HELPCONTEXT_ID="STF_StaffTemplate_Details";public const string STAFFREQURIEDFIELDS_HELPCONTEXT_ID="STF_StaffMasterSettings";
public const string STAFFUPDATEMULTIPLECONFIRM_HELPCONTEXT_ID="STF_StaffUpdateMult";public const string STAFFTEAMGENERALTAB_HELPCONTEXT_ID="STF_StaffTeamGeneral";
public const string STAFFTEAMASSIGNSTAFFTAB_HELPCONTEXT_ID="STF_StaffTeamAssignStaff";public const string STAFFSELECTATTRIBUTEVALUES_HELPCONTEXT_ID="STF_SelectAttributeValues";
/// <summary>
/// The assignment ids share an STF_Assignments_ stem, with a further _Manage part for the manage
/// screens of client access and security groups.
/// </summary>
public const string STAFFLICENSETAB_HELPCONTEXT_ID="STF_AssignLicensesProfileSetup";public const string STAFFACCESS_HELPCONTEXT_ID="STF_Assignments_StfAcc";
public const string STAFFCLIENTACCESSMANAGE_HELPCONTEXT_ID="STF_Assignments_CltAcc_ManageAccess";public const string STAFFCLIENTACCESS_HELPCONTEXT_ID="STF_Assignments_CltAcc";
public const string STAFFSECURITYGROUP_HELPCONTEXT_ID="STF_Assignments_SYGroups";public const string STAFFSECURITYGROUPMANAGE_HELPCONTEXT_ID="STF_Assignments_SYGroups_ManageSYassign";
/// <summary>
/// These four STF_SecRelTo_ ids have the same values as the SecurityHelpConstants RIGHTS_ ids for
/// org units, clients and staff; the projects id has no match there.
/// </summary>
public const string STAFFSECRELORGUNITS_HELPCONTEXT_ID="STF_SecRelTo_OrgUnits";public const string STAFFSECRELCLIENTS_HELPCONTEXT_ID="STF_SecRelTo_Clients";
public const string STAFFSECRELPROJECTS_HELPCONTEXT_ID="STF_SecRelTo_Projects";public const string STAFFSECRELSTAFF_HELPCONTEXT_ID="STF_SecRelTo_Staff";
public const string STAFFASSIGN_PROJ_ACC_HELPCONTEXT_ID="STF_Assignments_ProjAcc";}}
