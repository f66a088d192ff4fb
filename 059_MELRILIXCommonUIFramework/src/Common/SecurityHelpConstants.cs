/*
 * Holds help context ids for security setup screens: security groups, access groups, roles and
 * staff rights views. Values use SY_ for group and role screens and STF_ for the
 * security-related-to pages.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class SecurityHelpConstants {public
const string SECURITY_GROUP_GENERAL="SY_SYGrp_GeneralTab";public const string SECURITY_GROUP_FUNCTIONALRIGHTS="SY_SYGrp_FunctionalRights";
public const string SECURITY_GROUP_ASSIGNSTAFF="SY_SYGrp_AssignedStaff";public const string SECURITY_GROUP_ASSIGNSTAFF_BESTPRACTICES="SY_SYGrp_AssignedStaff_BestPractices";
public const string SECURITY_SELECT_ATTRIBUTES="SY_SelectAttributeValues";public const string SECURITY_FUNCTIONALRIGHTS_DEFINE_ROLE_RIGHTS="SY_SYGrp_FunctRght_DefRoleRights";
/// <summary>
/// Members prefixed CAG_, SAG_ and PAG_ hold ids whose values contain CltAccGrp, StfAccGrp and
/// ProjAcsGrp in turn.
/// </summary>
public const string CAG_GENERAL="SY_CltAccGrp_GeneralTab";public const string CAG_SECURED_CLIENTS="SY_CltAccGrp_SecuredClientsTab";
/// <summary>
/// CAG_SECURED_CLIENTS_BESTPRACTICES and CAG_SWA_BEST_PRACTICES hold attribute criteria ids rather
/// than CltAccGrp ids, unlike their neighbours.
/// </summary>
public const string CAG_SECURED_CLIENTS_BESTPRACTICES="SY_ClientAttCrit_BestPractices";public const string CAG_MANAGE_SECUREDCLIENTS="SY_CltAccGrp_ManageSecuredClients";
public const string CAG_SWA="SY_CltAccGrp_StaffwAccess";public const string CAG_SWA_BEST_PRACTICES="SY_StaffAttCrit_BestPractices";
public const string CAG_MANAGE_SWA="SY_CltAccGrp_ManageStaffwAccess";public const string SAG_GENERAL="SY_StfAccGrp_General";
public const string SAG_SECURED_STAFF="SY_StfAccGrp_SecStaff";public const string SAG_SECURED_STAFF_BESTPRACTICES="SY_StfAccGrp_SecStaff_BestPractices";
public const string SAG_MANAGE_SECUREDSTAFF="SY_StfAccGrp_SecStaff_HowtoManage";public const string SAG_SWA="SY_StfAccGrp_StfWAcc";
public const string SAG_SWA_BEST_PRACTICES="SY_StfAccGrp_StfWAcc_BestPractices";public const string SAG_MANAGE_SWA="SY_StfAccGrp_StfWAcc_HowtoManage";
/// <summary>
/// The RIGHTS_SECURITYRELATEDTO ids share values with the StaffHelpConstants members for org units,
/// clients and staff, so both classes resolve to the same ids.
/// </summary>
public const string RIGHTS_SECURITYRELATEDTOORGUNITS="STF_SecRelTo_OrgUnits";public const string RIGHTS_SECURITYRELATEDTOCLIENTS="STF_SecRelTo_Clients";
/// <summary>
/// The VIEWRIGHTS ids add a _ViewRights_FAM suffix to those same bases.
/// </summary>
public const string RIGHTS_SECURITYRELATEDTOSTAFF="STF_SecRelTo_Staff";public const string RIGHTS_VIEWRIGHTSORGUNITS="STF_SecRelTo_OrgUnits_ViewRights_FAM";
public const string RIGHTS_VIEWRIGHTSCLIENTS="STF_SecRelTo_Clients_ViewRights_FAM";public const string RIGHTS_VIEWRIGHTSTAFF="STF_SecRelTo_Staff_ViewRights_FAM";
public const string SECURITY_RELATED_TO_CLIENTS_VIEW_PRODUCT_ACCESS="STF_SecRelTo_Clients_ViewProductAccess";public const string ROLE_GENERAL="SY_Role_GeneralTab";
public const string ROLE_FUNCTIONALRIGHTS="SY_Role_FunctionalRightsTab";public const string TELLABOUT_FUNCTIONALRIGHTS="SY_Role_FuncRights_Explained";
public const string PAG_GENERAL="SY_ProjAcsGrp_GeneralTab";public const string PAG_SECUREPROJECTS="SY_ProjAcsGrp_SecuredProjectsTab";
public const string PAG_STAFFWITHACCESS="SY_ProjAcsGrp_StaffWAccessTab";public const string PAG_SWA_BEST_PRACTICES="SY_ProjAcsGrp_StaffWAcc_BestPractices";
/// <summary>
/// The PAG_ attribute ids use SY_Select_ values similar to SECURITY_SELECT_ATTRIBUTES, one for each
/// attribute kind.
/// </summary>
public const string PAG_SWA_POSITIONS_HELP="SY_Select_Position_Attributes";public const string PAG_SWA_TEAMS_HELP="SY_Select_Team_Attributes";
public const string PAG_SEC_PRIMARYSERVICETYPES_HELP="SY_Select_PST_Attributes";public const string PAG_SEC_PROJECTTYPES_HELP="SY_Select_PT_Attributes";}}
