/*
 * Maps client screens and tabs to help context ids, each a public const string whose value is
 * compiled into callers; most ids carry a CT_ prefix, with a few digit strings among them.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class ClientHelpConstants {public
const string CLIENT_PROFILE_GENERALTAB_HELPCONTEXT_ID="CT_Client_Profile_GeneralTab";
public const string ADD_CLIENT_HELPCONTEXT_ID="CT_New_Client";public const string CLIENT_PROFILE_ADDRESSTAB_HELPCONTEXT_ID="CT_Client_Profile_AddressTab";
public const string CLIENT_PROFILE_ADMINTAB_HELPCONTEXT_ID="CT_Client_Profile_AdminTab";public const string CLIENT_PROFILE_CUSTOMTAB_HELPCONTEXT_ID="CT_Client_Profile_CustomTab";
public const string CLIENT_PROFILE_CONTACTSTAB_HELPCONTEXT_ID="CT_Client_Profile_ContactsTab";public const string ASSIGNING_CLIENT_CONTACTS_HELPCONTEXT_ID="CT_Assign_Client_Contacts";
/// <summary>
/// Each profile tab that assigns associates has its own assign-screen id beside the tab id, one
/// pair for business affiliates and one for referrals.
/// </summary>
public const string CLIENT_PROFILE_BIZAFFILIATETAB_HELPCONTEXT_ID="CT_Client_Profile_BizAffiliateTab";public const string ASSIGN_CLIENT_ASSOCIATES_BIZAFFILIATETAB_HELPCONTEXT_ID="CT_Assign_Client_Associates";
public const string CLIENT_PROFILE_REFERRALSTAB_HELPCONTEXT_ID="CT_Client_Profile_ReferralsTab";public const string ASSIGN_CLIENT_ASSOCIATES_REFERRALSTAB_HELPCONTEXT_ID="CT_Assign_Client_AssociatesReferrals";
public const string CLIENT_PROFILE_NOTESTAB_HELPCONTEXT_ID="CT_Client_Profile_NotesTab";public const string CLIENT_PROFILE_CLIENTACCESSGROUPDSTAB_HELPCONTEXT_ID="CT_Client_Profile_Client_Access_GroupsTab";
public const string CLIENT_PROFILE_REQUIREDFIELDS_HELPCONTEXT_ID="CT_Client_Profile_Required_Fields";public const string CLIENT_TEMPLATE_TEMPLATEDETAILSTAB_HELPCONTEXT_ID="CT_Client_Template_Details";
public const string ADD_CLIENT_ONFLYTAB_HELPCONTEXT_ID="CT_Add_Client_On_Fly";public const string CLIENT_ASSOCIATE_GENERALTAB_HELPCONTEXT_ID="CT_Client_Associate_GeneralTab";
public const string CLIENT_ASSOCIATE_CONTACTSTAB_HELPCONTEXT_ID="CT_Client_Associate_ContactsTab";public const string CLIENT_ASSOCIATE_CUSTOMTAB_HELPCONTEXT_ID="CT_Client_Associate_CustomTab";
public const string CLIENT_ASSOCIATE_NOTESTAB_HELPCONTEXT_ID="CT_Client_Associate_NotesTab";public const string ADD_CLIENT_ASSOCIATENOTE_HELPCONTEXT_ID="CT_Client_Associate_Note";
public const string CLIENT_ASSOCIATE_CONTACT_GENERALTAB_HELPCONTEXT_ID="CT_Client_Assc_Contact_GeneralTab";public const string CLIENT_GROUP_GENERALTAB_HELPCONTEXT_ID="CT_Client_Group_GeneralTab";
public const string CLIENT_GROUP_ASSIGNCLIENTSTAB_HELPCONTEXT_ID="CT_Client_Group_Asgn_ClientsTab";public const string SELECT_CLIENT_ATTRIBUTES_HELPCONTEXT_ID="CT_Select_Attribute_Values";
/// <summary>
/// CLIENT_CONTACTPROFILE_GENERALTAB_HELPCONTEXT_ID has the same value as
/// CLIENT_PROFILE_CONTACTSTAB_HELPCONTEXT_ID, so both resolve to one id and a lookup by value
/// cannot tell the two apart.
/// </summary>
public const string CLIENT_NOTE_HELPCONTEXT_ID="CT_NoteClient";public const string CLIENT_CONTACTPROFILE_GENERALTAB_HELPCONTEXT_ID="CT_Client_Profile_ContactsTab";
/// <summary>
/// Unlike the CT_ names, these four toolbar, dialog and tab ids are plain digit strings; keep them
/// as strings when comparing or passing them on.
/// </summary>
public const string CLIENT_CONTACTPROFILE_NOTESTAB_TOOLBAR="1278";public const string CLIENT_ASSOCIATE_CONTACTPROFILE_NOTESTAB_TOOLBAR="1279";
public const string CLIENT_CONTACTPROFILE_NOTESTAB_NEWDIALOG="1281";public const string CLIENT_ASSOCIATE_CONTACT_NOTESTAB_HELPCONTEXT_ID="1282";
/// <summary>
/// These two members lack the _HELPCONTEXT_ID suffix but hold CT_ ids like the rest of the class.
/// </summary>
public const string CLIENT_TEMPLATE_DETAILS_TAB="CT_AddingClientTemplate";public const string CLIENT_PROFILE_ASSOCIATES_TAB="CT_Manage_Client_Associates";
/// <summary>
/// CLIENT_ASSOCIATEPROFILE_NOTESTAB_NEWDIALOG shares its value with
/// ADD_CLIENT_ASSOCIATENOTE_HELPCONTEXT_ID, so changing one without the other leaves the two
/// screens on different ids.
/// </summary>
public const string CLIENT_PROFILE_CLIENTGROUPTAB_HELPCONTEXT_ID="CT_Client_Profile_Client_GroupsTab";public const string CLIENT_ASSOCIATEPROFILE_NOTESTAB_NEWDIALOG="CT_Client_Associate_Note";
public const string CLIENT_CONTACT_CUSTOMTAB_HELPCONTEXT_ID="CT_ClientContact_CustomTab";}}
